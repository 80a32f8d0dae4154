// Cutscene ids of the level's cutscene file, by number: CutsceneN is the cutscene with id N.
public static class CutsceneCode
{
    public const int Cutscene7 = 7;
    public const int Cutscene15 = 15;
    public const int Cutscene16 = 16;
    public const int Cutscene48 = 48;
    public const int Cutscene60 = 60;
    public const int Cutscene61 = 61;
    public const int Cutscene62 = 62;
    public const int Cutscene63 = 63;
}
