// Names of the Rury variables used by its scripts (ids of AdventureVariables).
public enum Variable
{
	SCENA_3_RURY_VIOLETT_POSITION = 30406,	// Rury_Violett_Pos: pipe Violett stands on
	SCENA_3_RURY_VIOLETT_RURA_9_10 = 30408,	// ViolettNaLinie: Violett holds the rope between pipes 9 and 10
	SCENA_3_RYRY_LADDER_POSITION = 30410,	// Rury_LadderPosition: socket of the ladder
	SCENA_3_RURY_VIOLETT_VISIBLE = 30412	// ViolettSkacze: Violett is in her jump (the jump overlay shows her)
}
