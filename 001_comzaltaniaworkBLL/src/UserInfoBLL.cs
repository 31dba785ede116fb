/*
 * Forwards UserInfo operations to a UserInfoDAL like the other BLL classes and adds CheckLogin,
 * which matches exact user name, password and a non-negative State to return an Id or 0.
 */
using com.zaltania.work.DAL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace com.zaltania.work.BLL
{
    public class UserInfoBLL
    {
        /// <summary>
        /// Per-instance DAL, used by both the pass-through methods and CheckLogin.
        /// </summary>
        UserInfoDAL _DAl = new UserInfoDAL();
        public int Insert(UserInfo item)
        {
            return _DAl.Insert(item);
        }
        public int GetCount()
        {
            return _DAl.GetCount();
        }
        public int GetCount(Expression<Func<UserInfo, bool>> lambdaWhere)
        {
            return _DAl.GetCount(lambdaWhere);
        }
        public IQueryable<UserInfo> SearchList(Expression<Func<UserInfo, bool>> lambdaWhere)
        {
            return _DAl.Select(lambdaWhere);
        }
        public IQueryable<UserInfo> SearchList()
        {
            return _DAl.Select();
        }
        public int Delete(int id)
        {
            return _DAl.Delete(id);
        }
        public int Update(UserInfo item)
        {
            return _DAl.Update(item);
        }
        /// <summary>
        /// 验证账号
        /// </summary>
        /// <returns>0 账号密码不匹配或账号不存在或账号被封，否则返回账号Id</returns>
        public int CheckLogin(string username, string password)
        {
            // The same filter runs twice, here to test for a match and below to read the Id; a
            // user with State -1 fails State >= 0 and gets 0, while State 0 passes.
            if (_DAl.Select(u => u.UserName == username && u.Password == password && u.State >=0 ).FirstOrDefault() != null)
            {
                // With several matches, FirstOrDefault takes the first the DAL yields.
                return _DAl.Select(u => u.UserName == username && u.Password == password && u.State >= 0).FirstOrDefault().Id;

            }
            else
                return 0;
        }
    }
}
