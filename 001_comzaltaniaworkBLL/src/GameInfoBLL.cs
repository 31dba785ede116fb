/*
 * Gives callers GameInfo access by delegating each method to the same-named operation on a
 * GameInfoDAL, except SearchList, which maps onto the DAL's Select.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class GameInfoBLL
    {
        /// <summary>
        /// Private and per instance; the methods add no logic around it.
        /// </summary>
        GameInfoDAL _DAl = new GameInfoDAL();
        public int Insert(GameInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<GameInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<GameInfo> SearchList(Expression<Func<GameInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<GameInfo> SearchList()
        {
            return _DAl.Select();
        }
        /// <summary>
        /// Any int id, including zero or negative, is passed on unchanged.
        /// </summary>
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(GameInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
