/*
 * Routes LogInfo inserts, counts, lookups, deletes and updates to a single LogInfoDAL without
 * adding validation, caching or transaction handling, so behaviour on null or bad input is the
 * DAL's.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class LogInfoBLL
    {
        /// <summary>
        /// The only state, set by the field initializer on construction.
        /// </summary>
        LogInfoDAL _DAl = new LogInfoDAL();
        public int Insert(LogInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        /// <summary>
        /// A null filter is forwarded too.
        /// </summary>
        public int GetCount(Expression<Func<LogInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<LogInfo> SearchList(Expression<Func<LogInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<LogInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(LogInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
