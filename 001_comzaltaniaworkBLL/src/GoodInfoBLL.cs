/*
 * Delegates every GoodInfo operation to a GoodInfoDAL field; the two overloads of GetCount and of
 * SearchList differ only in whether a filter expression is passed along.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class GoodInfoBLL
    {
        /// <summary>
        /// Each instance owns a fresh DAL, created when the BLL is constructed.
        /// </summary>
        GoodInfoDAL _DAl = new GoodInfoDAL();
        public int Insert(GoodInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<GoodInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<GoodInfo> SearchList(Expression<Func<GoodInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        /// <summary>
        /// The parameterless form calls Select with no filter.
        /// </summary>
        public IQueryable<GoodInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(GoodInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
