/*
 * Mirrors MealInfoDAL method for method: it forwards each MealInfo call and returns the DAL's
 * result, so it holds no rules of its own and only the DAL instance as state.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class MealInfoBLL
    {
        /// <summary>
        /// Instantiated per BLL object.
        /// </summary>
        MealInfoDAL _DAl = new MealInfoDAL();
        public int Insert(MealInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<MealInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        /// <summary>
        /// Returns the DAL's IQueryable as it is, so callers can compose further query operators on
        /// it.
        /// </summary>
        public IQueryable<MealInfo> SearchList(Expression<Func<MealInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<MealInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(MealInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
