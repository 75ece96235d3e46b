namespace ACS_Parking.BLL
{
    /// <summary>
    /// 收费记录历史 tc_chargerecordinfohistory
    /// </summary>
    public class tc_chargerecordinfohistory
    {
    }
}
