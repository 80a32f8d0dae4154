/*
 * Maps a seven-character lever pattern to an elevator range index. Patterns not listed give -1.
 */
using UnityEngine;

public class WiezaWarianty : MonoBehaviour
{
    public int GetRangeId(string wariantString)
    {
        // int.Parse drops leading zeros, so "0100110" becomes 100110 and yields 1. A non-digit
        // string throws.
        int wariant = int.Parse(wariantString);
        
        switch ( wariant )
        {
            case 100110:
                return 1;
            case 1100110:
                return 3;
            case 1000110:
                return 0;
            case 1010110:
                return 5;
            case 1111110:
                return 1;
            case 1011110:
                return 1;
            case 1111100:
                return 1;
            case 1011100:
                return 1;
            case 1111010:
                return 2;
            case 1011010:
                return 2;
            case 1111000:
                return 4;
            case 1110110:
                return 5;
            case 1110000:
                return 4;
            case 1110010:
                return 1;
            case 1010010:
                return 1;
            case 1100010:
                return 1;
            case 1101010:
                return 5;
            default:
                return -1;
        }

    }

    /// <summary>
    /// Picks a fallback range from the lever just changed. Lever 6 gives 6 if that lever is on and
    /// 2 otherwise. Levers 0 and 1 give 3, lever 2 gives 4, levers 3 to 5 give 5, and any other id
    /// gives 4.
    /// </summary>
    public int GetAnother(string wariantString, int id)
    {
        if ( id == 6 )
        {
            if ( wariantString[ id ] == '1' )
            {
                return 6;
            }
            return 2;
        }
        
        if ( id == 0 || id == 1 )
        {
            return 3;
        }

        if ( id == 2 )
        {
            return 4;
        }

        if ( id == 3 || id == 4 || id == 5 )
        {
            return 5;
        }
        
        return 4;

    }
}
