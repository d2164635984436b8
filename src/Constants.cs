/*
 * Holds game-wide values as mutable statics: camera limits, base and spawn positions, tags,
 * physics layers with their bit masks, colours, and lookups between unit numbers and names and
 * from mission numbers to time bonuses. SetMapConstants rewrites the camera limit and player two's
 * base and start x for a field size. Until it runs, those three fields keep their initializer
 * values. CameraDragger calls it with the field size and clamps its drag between minCameraX and
 * maxCameraX.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Constants
{
    #region STATICS
    private static Dictionary<string, int> ia;

    // Values
    public static float minCameraX = -10;
    /// <summary>
    /// CameraDragger also starts the second player's camera at this x.
    /// </summary>
    public static float maxCameraX = 236;	// PixelPerfect: 1 Unit 1 px

    /// <summary>
    /// Five y levels, each 40 above the last, from 155 up to 315.
    /// </summary>
    public static int base1Y = 155;
    public static int base2Y = 195;
    public static int base3Y = 235;
    public static int base4Y = 275;
    public static int base5Y = 315;

    public static int baseP1X = -240;
    public static int baseP2X = 456;

    /// <summary>
    /// Each start x sits 20 further out than its base x: -240 - 20 = -260 and 456 + 20 = 476.
    /// </summary>
    public static int player1StartX = -260;
    public static int player2StartX = 476;

    public static Vector3 scaleRight = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// A negative x scale mirrors a transform horizontally, so scaleLeft and scaleRight give the
    /// two facings.
    /// </summary>
    public static Vector3 scaleLeft = new Vector3(-1.0f, 1.0f, 1.0f);
    public static Vector3 vectorUp = new Vector3(0, 1.0f, 0);

    // Tags
    public static string player1BaseTag = "Player1Base";
    public static string player1HurtBoxTag = "Player1HurtBox";
    public static string player1HitBoxTag = "Player1HitBox";
    public static string player2BaseTag = "Player2Base";
    public static string player2HurtBoxTag = "Player2HurtBox";
    public static string player2HitBoxTag = "Player2HitBox";

    // Layers
    public static int player1HitBoxLayer = 8;
    public static int player1HurtBoxLayer = 9;
    public static int player1BaseLayer = 10;
    public static int player2HitBoxLayer = 11;
    public static int player2HurtBoxLayer = 12;
    public static int player2BaseLayer = 13;
    public static int ignoreAllLayer = 14;
    public static int goldSedimentLayer = 15;

    // LayerMasks
    public static int player1HurtBoxLayerMask = 512;
    /// <summary>
    /// Like player1HurtBoxLayerMask (512 = 1 &lt;&lt; 9), each mask is 1 shifted left by its layer
    /// number above: 4096 = 1 &lt;&lt; 12, 1024 = 1 &lt;&lt; 10, 8192 = 1 &lt;&lt; 13, 32768 = 1
    /// &lt;&lt; 15. A changed layer needs its mask changed too.
    /// </summary>
    public static int player2HurtBoxLayerMask = 4096;
    public static int player1BaseLayerMask = 1024;
    public static int player2BaseLayerMask = 8192;
    public static int goldSedimentLayerMask = 32768;

    // Colours
    public static Color transparentWhite = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public static Color white = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static Color semiTransparentWhite = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    public static Color transparentBlack = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public static Color black = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public static Color semiTransparentBlack = new Color(0.0f, 0.0f, 0.0f, 0.5f);
    public static Color frozenUnitColor = new Color(0, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Channels are divided by 255 into the 0 to 1 range that Color uses; alpha is zero, so the
    /// colour starts fully transparent.
    /// </summary>
    public static Color transparentYellow = new Color(255f/255f, 235f/255f, 4f/255f, 0f/255f);
    #endregion

	// Get unit name by number so we can use the same call to get a single unit
	public static string getUnitNameFromNumber(int number) {
		// Numbers 0 to 17 map to unit names, and any other number gives an empty string.
		// getUnitNumberFromName holds the reverse table, so a new unit needs a case in both.
		switch (number) {
		case 0:
			return "GoldMiner";
		case 1:
			return "Swordsman";
		case 2:
			return "Archer";
		case 3:
			return "Defender";
		case 4:
			return "Pyromancer";
		case 5:
		    return "Rogue";
        case 6:
            return "Necromancer";
        case 7:
            return "Skeleton";
        case 8:
            return "Priest";
        case 9:
            return "Lancer";
        case 10:
            return "IceMage";
        case 11:
            return "Ninja";
        case 12:
            return "MadBomber";
        case 13:
            return "Demon";
        case 14:
            return "Pikeman";
        case 15:
            return "EliteArcher";
        case 16:
            return "Axeman";
        case 17:
            return "Assassin";
        default:
			return string.Empty;
		}
	}

    // Get unit number from name
    public static int getUnitNumberFromName(string name) {
        // Reverse of getUnitNameFromNumber for the same 18 names, matched case-sensitively; any
        // other string, null included, gives 99.
        switch (name) {
            case "GoldMiner":
                return 0;
            case "Swordsman":
                return 1;
            case "Archer":
                return 2;
            case "Defender":
                return 3;
            case "Pyromancer":
                return 4;
            case "Rogue":
                return 5;
            case "Necromancer":
                return 6;
            case "Skeleton":
                return 7;
            case "Priest":
                return 8;
            case "Lancer":
                return 9;
            case "IceMage":
                return 10;
            case "Ninja":
                return 11;
            case "MadBomber":
                return 12;
            case "Demon":
                return 13;
            case "Pikeman":
                return 14;
            case "EliteArcher":
                return 15;
            case "Axeman":
                return 16;
            case "Assassin":
                return 17;
            default:
                return 99;
        }
    }

	public static void SetMapConstants(int type) {
		// Types 0, 1 and 2 select a field size; any other value leaves all three fields unchanged.
		// In each case player2StartX is baseP2X + 20, e.g. type 2 gives 664 + 20 = 684.
		if (type == 0) {
			maxCameraX = 10;
			baseP2X = 240;
			player2StartX = 260;
		} else if (type == 1) {
			maxCameraX = 236;
			baseP2X = 464;
			player2StartX = 484;
		} else if (type == 2) {
			maxCameraX = 436;
			baseP2X = 664;
			player2StartX = 684;
		}
	}

    public static uint GetMissionTimeBonus(int number)
    {
        // Missions 1 to 20 have their own bonus; any other number, including 0 and negatives,
        // falls to 120, which several listed missions also return.
        switch (number)
        {
            case 1:
                return 120;
            case 2:
                return 120;
            case 3:
                return 120;
            case 4:
                return 150;
            case 5:
                return 150;
            case 6:
                return 150;
            case 7:
                return 150;
            case 8:
                return 120;
            case 9:
                return 120;
            case 10:
                return 150;
            case 11:
                return 180;
            case 12:
                return 120;
            case 13:
                return 150;
            case 14:
                return 120;
            case 15:
                return 150;
            case 16:
                return 150;
            case 17:
                return 150;
            case 18:
                return 180;
            case 19:
                return 210;
            case 20:
                return 180;
            default:
                return 120;
        }
    }
}
