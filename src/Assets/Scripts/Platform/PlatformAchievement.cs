/*
 * Stores one achievement's data in settable properties, starting unachieved with empty name and
 * description and zero time. The one-argument constructor derives the id from the type's numeric
 * value, e.g. type 5 gives "ACHIEVEMENT_5"; the two-argument constructor keeps the id it is given.
 */
using UnityEngine;

public class PlatformAchievement : IPlatformAchievement
{
    public PlatformAchievement(AchievementType type)
    {
        this.type = type;
        this.id = string.Format("ACHIEVEMENT_{0}", (int)type);
        this.name = string.Empty;
        this.desc = string.Empty;
        this.time = 0;
        this.achieved = false;
    }
    public PlatformAchievement(AchievementType type, string idName)
    {
        this.type = type;
        this.id = idName;
        this.name = string.Empty;
        this.desc = string.Empty;
        this.time = 0;
        this.achieved = false;
    }
    #region IPlatformAchievement implementation
    public AchievementType type { get; set; }
    public string id  { get; set; }
    public string name  { get; set; }
    public string desc  { get; set; }
    public uint time  { get; set; }
    public bool achieved  { get; set; }
    public string log  { get { return string.Format("{0} {1}, {2}]", achieved ? "[YES]" : string.Empty, id, name); } }
    #endregion
}
