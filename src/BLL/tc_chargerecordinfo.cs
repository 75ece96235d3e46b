/*
 * Reads charge records for the parking system. It counts rows or fetches the first rows of
 * tc_chargerecordinfo, using a condition and a sort order that the caller passes in as SQL text.
 * DbHelperMySQL runs each query, and QueryList maps the fetched rows onto
 * Model.tc_chargerecordinfo.
 */
using System;
using System.Collections.Generic;
using ACS_Parking.DBUtility;
using MySql.Data.MySqlClient;

namespace ACS_Parking.BLL
{
    /// <summary>
    /// 收费记录 tc_chargerecordinfo
    /// </summary>
    public class tc_chargerecordinfo
    {
        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalCount(string strWhere)
        {
            // strWhere is pasted in as it stands and must be a whole condition, such as "1=1" to
            // match every row. An empty string leaves "where " with nothing after it, so the
            // statement fails. The scalar count is narrowed to int.
            return Convert.ToInt32(DbHelperMySQL.GetSingle("select count(1) from tc_chargerecordinfo where " + strWhere));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public List<Model.tc_chargerecordinfo> GetModelList(int Top, string strWhere, string fieldOrder)
        {
            // Only Top is sent as a parameter. For example, Top = 1000 returns at most 1000 rows,
            // in fieldOrder order.
            return DbHelperMySQL.QueryList<Model.tc_chargerecordinfo>("select * from tc_chargerecordinfo where " + strWhere + " order by " + fieldOrder + " limit ?Top", new MySqlParameter("?Top", Top));
        }
    }
}
