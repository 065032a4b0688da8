using Happy_BuYu.GlobalVO;

/// <summary>
/// Named UI ids for UIManager (UI_Lb_Top writes EUI.X.ToString()). ToString gives the id
/// string, or for UI_Bg the layer name of the lobby background camera.
/// </summary>
public sealed class EUI
{
    public static readonly EUI UI_Lb_Top = new EUI(UI_Id.UIId_Lb_Top);
    public static readonly EUI UI_Lb_Top2 = new EUI(UI_Id.UIId_Lb_Top2);
    public static readonly EUI UI_Lb_Top3 = new EUI(UI_Id.UIId_Lb_Top3);
    /// <summary> The first-charge pack, opened with the shop to go on to (UI_Lb_Top's gold, diamonds and first-pay buttons) </summary>
    public static readonly EUI UI_PayWait = new EUI(UI_Id.UIId_Lb_FirstRecharge);
    public static readonly EUI UI_Lb_Message = new EUI(UI_Id.UIId_Lb_MGMessage);
    /// <summary> VIP panel (UI_Lb_Top opens it from the VIP badge, OpenVipUIByCallBack) </summary>
    public static readonly EUI UI_Lb_Aquarium = new EUI(UI_Id.UIId_Lb_Vip);
    /// <summary> Gift bag button: the first-charge pack </summary>
    public static readonly EUI UI_Lb_Gift = new EUI(UI_Id.UIId_Lb_FirstRecharge);
    /// <summary> Energy (tili) exchange </summary>
    public static readonly EUI UI_TiLi = new EUI(UI_Id.UIId_EnergyExchange);
    public static readonly EUI UI_Bg = new EUI("UI_Bg");

    private readonly string m_strId;

    private EUI(string strId)
    {
        m_strId = strId;
    }

    public override string ToString()
    {
        return m_strId;
    }
}
