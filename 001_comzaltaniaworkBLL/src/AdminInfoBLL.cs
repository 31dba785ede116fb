/*
 * Exposes AdminInfo records through a thin layer whose every method hands its argument unchanged
 * to a private AdminInfoDAL and returns that call's value untouched.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class AdminInfoBLL
    {
        /// <summary>
        /// Created with the object and never replaced, so all calls on one instance go through the
        /// same DAL.
        /// </summary>
        AdminInfoDAL _DAl = new AdminInfoDAL();
        public int Insert(AdminInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        /// <summary>
        /// The expression tree is forwarded as is, not compiled or checked here.
        /// </summary>
        public int GetCount(Expression<Func<AdminInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<AdminInfo> SearchList(Expression<Func<AdminInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<AdminInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(AdminInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
