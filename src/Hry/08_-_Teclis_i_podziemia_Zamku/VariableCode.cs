namespace AngryBoyGame
{
    // Adventure variable ids by number: VarN is the variable with id N (AdventureVariables names them).
    public static class VariableCode
    {
        public const int Var2002 = AdventureVariables.Mostek_ogrod_Ogrod;
        public const int Var30136 = AdventureVariables.Telekineza;
    }
}
