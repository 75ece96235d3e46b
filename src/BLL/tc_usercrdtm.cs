/*
 * Reads entry and exit records. It counts rows or fetches the first rows of tc_usercrdtm, using a
 * condition and a sort order supplied by the caller as SQL text. The rows come back through
 * DbHelperMySQL.QueryList as Model.tc_usercrdtm objects.
 */
using System;
using System.Collections.Generic;
using ACS_Parking.DBUtility;
using MySql.Data.MySqlClient;

namespace ACS_Parking.BLL
{
    /// <summary>
    /// 进出记录 tc_usercrdtm
    /// </summary>
    public class tc_usercrdtm
    {
        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalCount(string strWhere)
        {
            // strWhere must be a complete condition. An empty string leaves a bare "where ", and
            // the query fails.
            return Convert.ToInt32(DbHelperMySQL.GetSingle("select count(1) from tc_usercrdtm where " + strWhere));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public List<Model.tc_usercrdtm> GetModelList(int Top, string strWhere, string fieldOrder)
        {
            // ?Top is the only value bound as a parameter, and it caps the number of rows
            // returned.
            return DbHelperMySQL.QueryList<Model.tc_usercrdtm>("select * from tc_usercrdtm where " + strWhere + " order by " + fieldOrder + " limit ?Top", new MySqlParameter("?Top", Top));
        }
    }
}
