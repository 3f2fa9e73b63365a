/*
 * Holds a barricade's shape type, its stage number and a link to another barricade, read back
 * through GetBarricadeType.
 */
using UnityEngine;

public class Barricade : RootGameObject
{
    public enum BARRICADE_TYPE
    {
        NONE,
        DOWN_LEFT,
        DOWN_RIGHT,
        UP_HORIZONTAL,
        DOWN_HORIZONTAL,
        END
    }

    public Barricade parentObj;
    public int stageNum;
    public BARRICADE_TYPE barricadeType;

    public BARRICADE_TYPE GetBarricadeType()
    {
        return barricadeType;
    }
}
