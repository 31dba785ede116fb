/*
 * Holds TypeInfo operations as pure pass-throughs to a TypeInfoDAL; any counting, filtering or
 * saving happens in that DAL, and this class only chooses which DAL overload to call.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class TypeInfoBLL
    {
        /// <summary>
        /// The field initializer gives every instance its own DAL.
        /// </summary>
        TypeInfoDAL _DAl = new TypeInfoDAL();
        public int Insert(TypeInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        /// <summary>
        /// Counts only the items matching the given expression, via the DAL.
        /// </summary>
        public int GetCount(Expression<Func<TypeInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<TypeInfo> SearchList(Expression<Func<TypeInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<TypeInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(TypeInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
