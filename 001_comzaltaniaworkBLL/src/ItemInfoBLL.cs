/*
 * Serves as the business-layer entry point for ItemInfo, where each method is a one-line call into
 * ItemInfoDAL whose return value comes back unmodified.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class ItemInfoBLL
    {
        /// <summary>
        /// Not shared between ItemInfoBLL objects.
        /// </summary>
        ItemInfoDAL _DAl = new ItemInfoDAL();
        public int Insert(ItemInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<ItemInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<ItemInfo> SearchList(Expression<Func<ItemInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<ItemInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        /// <summary>
        /// The item goes to the DAL exactly as supplied, and the DAL's int is passed back.
        /// </summary>
        public int Update(ItemInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
