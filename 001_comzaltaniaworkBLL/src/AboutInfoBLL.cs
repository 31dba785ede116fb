/*
 * Passes AboutInfo create, count, query, delete and update calls straight through to one
 * AboutInfoDAL, adding no checks or changes of its own, so results and failures are exactly those
 * of the DAL.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class AboutInfoBLL
    {
        /// <summary>
        /// Each AboutInfoBLL builds its own DAL at construction, so separate instances share
        /// nothing held here.
        /// </summary>
        AboutInfoDAL _DAl = new AboutInfoDAL();
        public int Insert(AboutInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<AboutInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<AboutInfo> SearchList(Expression<Func<AboutInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<AboutInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(AboutInfo item)
        {
            return _DAl.Update(item);
        }
    }
}
