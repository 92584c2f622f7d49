/// <summary>
/// 현재 열려있는 팝업의 Type
/// </summary>
public enum CurrentPopupBox
{
    /// <summary>
    /// BOX_ONFIGHT follows the numbered boxes with value 5.
    /// </summary>
    BOX_1 = 0,
    BOX_2 = 1,
    BOX_3 = 2,
    BOX_4 = 3,
    BOX_5 = 4,
    BOX_ONFIGHT = 5
}
