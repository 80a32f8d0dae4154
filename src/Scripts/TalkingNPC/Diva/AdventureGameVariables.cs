// Names of the adventure's variables used by the game scripts (ids of AdventureVariables).
public enum AdventureGameVariables
{
    DIVA_MUSICS_NO = 30322,         // WyspaMusicsNo: how many melodies Diva has
    DIVA_CURRENT_MUSIC = 30323,     // WyspaCurrentMusic
    DIVA_LAST_GIVEN_MUSIC = 30324,  // WyspaLastGivenMusic
    DIVA_MUSIC_SUMMER = 30325,      // WyspaMusic1
    DIVA_MUSIC_RAIN = 30326,        // WyspaMusic2
    DIVA_MUSIC_WIND = 30327,        // WyspaMusic3
    DIVA_MUSIC_DARK = 30328,        // WyspaMusic4
    DIVA_MUSIC_SNOW = 30329         // WyspaMusic5
}
