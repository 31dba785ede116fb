/*
 * Offers OrderInfo persistence calls to the layers above by handing each request to one
 * OrderInfoDAL, with SearchList standing in for the DAL's Select and all other names kept.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class OrderInfoBLL
    {
        /// <summary>
        /// One private DAL per OrderInfoBLL, created on construction.
        /// </summary>
        OrderInfoDAL _DAl = new OrderInfoDAL();
        public int Insert(OrderInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<OrderInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<OrderInfo> SearchList(Expression<Func<OrderInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<OrderInfo> SearchList()
        {
            return _DAl.Select();
        }
        /// <summary>
        /// The int result of the DAL call is returned unchanged.
        /// </summary>
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(OrderInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
