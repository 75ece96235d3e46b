namespace ACS_Parking.BLL
{
    /// <summary>
    /// 进出记录历史 tc_usercrdtmhistory
    /// </summary>
    public class tc_usercrdtmhistory
    {
    }
}
