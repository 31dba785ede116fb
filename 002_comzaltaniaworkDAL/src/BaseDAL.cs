using System;
using System.Collections.Generic;
using System.Data.Entity;
using com.zaltania.work.Model;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.DAL
{
    //类说明：基础DAL层
    public class BaseDAL<T> where T : BaseInfo
    {
        /// <summary>
        /// One context per DAL instance: every query and save below shares it, so entities tracked
        /// by one call stay tracked for the next.
        /// </summary>
        private readonly _Context context = new _Context();

        //返回数据集
        public IQueryable<T> Select(Expression<Func<T, bool>> lambdaWhere)
        {
            // Only rows with State above -2 are returned, newest Createtime first; the caller's
            // filter is applied before that rule.
            return
                context.Set<T>()
                    .Where(lambdaWhere)
                    .Where(t => t.State > -2)
                    .OrderByDescending(a => a.Createtime);
        }

        //返回数据集
        public IQueryable<T> Select()
        {
            return context.Set<T>().Where(t => t.State > -2).OrderByDescending(a => a.Createtime);
        }

        //返回数据集总数
        public int GetCount()
        {
            return context.Set<T>().Where(t => t.State > -2).Count();
        }

        //返回数据集总数
        public int GetCount(Expression<Func<T, bool>> lambdaWhere)
        {
            return context.Set<T>().Where(lambdaWhere).Where(t => t.State > -2).Count();
        }

        //插入一个方法
        public int Insert(T eneity)
        {
            try
            {
                context.Set<T>().Add(eneity);
                return context.SaveChanges();
            }
            catch (Exception)
            {
                // Any failure returns 0 (a save that succeeds writes the row); the entity is detached
                // so that it does not make every later save on this shared context fail too.
                context.Entry(eneity).State = EntityState.Detached;
                return 0;
            }
        }

        //插入多个方法
        public int Insert(List<T> eneities)
        {
            try
            {
                context.Set<T>().AddRange(eneities);
                return context.SaveChanges();
            }
            catch (Exception)
            {
                eneities.ForEach(e => context.Entry(e).State = EntityState.Detached);
                return 0;
            }
        }

        //删除方法
        public int Delete(int id)
        {
            try
            {
                // Delete removes the row itself rather than setting State, so it is gone from
                // every count and list afterwards.
                var eneity = context.Set<T>().Find(id);
                context.Set<T>().Remove(eneity);
                return context.SaveChanges();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        //修改方法
        public int Update(T entity)
        {
            try
            {
                // A separate object whose key is already tracked here has its values copied onto the
                // tracked one. Marking the whole entity Modified writes every column, not only the
                // changed ones, so a save that succeeds never returns 0.
                var tracked = context.Set<T>().Local.FirstOrDefault(t => t.Id == entity.Id);
                if (tracked != null && tracked != entity)
                {
                    context.Entry(tracked).CurrentValues.SetValues(entity);
                    entity = tracked;
                }
                context.Entry(entity).State = EntityState.Modified;
                return context.SaveChanges();
            }
            catch (Exception)
            {
                context.Entry(entity).State = EntityState.Detached;
                return 0;
            }
        }
    }
}
