/*
 * Links callers to UserGame data through a private UserGameDAL, forwarding inserts, counts,
 * filtered or full searches, deletes and updates and returning whatever the DAL returns.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class UserGameBLL
    {
        /// <summary>
        /// Created per instance with no other state alongside it.
        /// </summary>
        UserGameDAL _DAl = new UserGameDAL();
        public int Insert(UserGame item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<UserGame, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<UserGame> SearchList(Expression<Func<UserGame, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        /// <summary>
        /// Unfiltered: returns the DAL's Select with no predicate.
        /// </summary>
        public IQueryable<UserGame> SearchList()
        {
            return _DAl.Select();
        }
        /// <summary>
        /// The id is handed over without checks.
        /// </summary>
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(UserGame item)
        {
            return _DAl.Update(item);
        }
    }
}
