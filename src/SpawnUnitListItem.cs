/*
 * Holds one scheduled unit spawn: unit name, time frame, line, side flag and x position, all set
 * by the constructor and exposed read-only. Only the spawned flag changes; it starts false, and
 * SetSpawnedTrue is the only way to change it, so it never goes back to false.
 */
using UnityEngine;
public class SpawnUnitListItem 
{

    private string unitName;
    private uint timeFrame;
    private short line;
    private bool player1;
    private bool spawned;
    private int positionX;
    
	public SpawnUnitListItem(string theUnitName, uint theTimeFrame, short theLine, bool isPlayer1, int thePositionX )
    {
        unitName = theUnitName;
        timeFrame = theTimeFrame;
        line = theLine;
        player1 = isPlayer1;
        spawned = false;
        positionX = thePositionX;
    }

    public string UnitName
    {
        get { return unitName; }
    }

    public uint TimeFrame
    {
        get { return timeFrame; }
    }

    public short Line
    {
        get { return line; }
    }

    public bool Spawned
    {

        get { return spawned; }
    }

    public void SetSpawnedTrue()
    {
        spawned = true;
    }

    public bool Player1
    {
        get { return player1; }

    }

    public int PositionX
    {
        get { return positionX; }

    }
}
