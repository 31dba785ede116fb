/*
 * Forwards CardInfo operations to a private CardInfoDAL; unlike the sibling classes it also offers
 * a second Insert that hands a whole List to the DAL in one call.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class CardInfoBLL
    {
        /// <summary>
        /// Built once per BLL object and used by every method.
        /// </summary>
        CardInfoDAL _DAl = new CardInfoDAL();
        public int Insert(CardInfo item)
        {
            return _DAl.Insert(item);
        }

        /// <summary>
        /// The list is passed as is; neither null nor an empty list is checked here, so either case
        /// is left to the DAL.
        /// </summary>
        public int Insert(List<CardInfo> items)
        {
            return _DAl.Insert(items);
        }

        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<CardInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<CardInfo> SearchList(Expression<Func<CardInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<CardInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(CardInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
