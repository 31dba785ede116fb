/*
 * Wraps BlackInfoDAL one to one: Insert, Update and Delete return the DAL's int result, GetCount
 * returns its count, and SearchList returns its IQueryable without enumerating it.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class BlackInfoBLL
    {
        /// <summary>
        /// One DAL per BLL instance; nothing here is static.
        /// </summary>
        BlackInfoDAL _DAl = new BlackInfoDAL();
        public int Insert(BlackInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<BlackInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        /// <summary>
        /// The predicate is passed on unchanged as an expression tree.
        /// </summary>
        public IQueryable<BlackInfo> SearchList(Expression<Func<BlackInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<BlackInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(BlackInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
