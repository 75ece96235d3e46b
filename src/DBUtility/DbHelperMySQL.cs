/*
 * Holds the static MySQL helpers that the BLL classes and tests build on. Every call opens and
 * disposes its own connection made from one configured string. GetSingle returns a single scalar.
 * QueryList turns each row into an object by matching column names to property names through
 * reflection. ExecuteSqlTran runs a batch of statements on one connection inside one transaction,
 * so they all commit together or none do.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace ACS_Parking.DBUtility
{
    /// <summary>
    /// 数据访问类：MySQL，连接字符串取自配置文件 appSettings 的 ConnectionString
    /// </summary>
    public abstract class DbHelperMySQL
    {
        /// <summary>
        /// Read once, when the class is first used. It is null if the appSettings key is absent.
        /// The tests open their own connections with it too.
        /// </summary>
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）
        /// </summary>
        public static object GetSingle(string SQLString, params MySqlParameter[] cmdParms)
        {
            // A fresh connection for each call means no state carries over from one call to the
            // next.
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand cmd = new MySqlCommand(SQLString, connection))
            {
                // params yields an empty array when no parameters are passed, so AddRange then
                // adds nothing.
                cmd.Parameters.AddRange(cmdParms);
                connection.Open();
                // ExecuteScalar returns the first column of the first row. It gives null when
                // there are no rows and DBNull for an SQL NULL. For count(1) it is a 64-bit
                // number.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行查询语句，每行装入一个实体，列按同名属性赋值，NULL 保持为 null
        /// </summary>
        public static List<T> QueryList<T>(string SQLString, params MySqlParameter[] cmdParms) where T : new()
        {
            List<T> list = new List<T>();
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand cmd = new MySqlCommand(SQLString, connection))
            {
                cmd.Parameters.AddRange(cmdParms);
                connection.Open();
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T model = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // GetProperty matches public properties by exact, case-sensitive name.
                            // A column with no matching property is skipped, and a property with
                            // no column keeps its default value.
                            PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                            if (property != null && !reader.IsDBNull(i))
                            {
                                // Convert.ChangeType cannot target Nullable<T>, so the underlying
                                // type is used instead. For example, a long 5 for an int? property
                                // becomes int 5. A value out of range for the target throws
                                // OverflowException. NULL columns are skipped by the check above,
                                // so the property stays null, or 0 for a plain int.
                                property.SetValue(model, Convert.ChangeType(reader.GetValue(i), Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
                            }
                        }
                        list.Add(model);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务；任一条失败则回滚并抛出异常
        /// </summary>
        /// <param name="SQLStringList">SQL语句的哈希表（key为sql语句，value是该语句的MySqlParameter[]）</param>
        public static void ExecuteSqlTran(Hashtable SQLStringList)
        {
            // All statements must share this one connection so that they can run under the same
            // transaction.
            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                using (MySqlTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        // Hashtable enumeration order is unspecified, so the statements must not
                        // depend on running in a set order. Keys are unique, so the same SQL text
                        // can appear only once.
                        foreach (DictionaryEntry myDE in SQLStringList)
                        {
                            using (MySqlCommand cmd = new MySqlCommand(myDE.Key.ToString(), conn, trans))
                            {
                                // Each value must be a MySqlParameter[]. Any other type throws
                                // inside the try block, which rolls back everything run so far.
                                cmd.Parameters.AddRange((MySqlParameter[])myDE.Value);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        trans.Commit();
                    }
                    catch
                    {
                        // The rollback undoes every statement already executed. The bare throw
                        // then passes the original exception, with its stack trace, to the caller.
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
