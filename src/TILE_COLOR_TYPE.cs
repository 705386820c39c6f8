/// <summary>
/// 타일 색상 타입 : the tileType numbers of the five colours (0 is an empty tile).
/// </summary>
public enum TILE_COLOR_TYPE
{
    RED = 1,
    BLACK,
    YELLOW,
    BLUE,
    GREEN
}
