using com.zaltania.work.BLL;
using com.zaltania.work.Model;
using System;

namespace com.zaltania.work.UI
{
    //类说明：操作日志，由各控制器直接调用，不作为页面访问
    public class LogController
    {
        private readonly AdminInfoBLL adminInfoBLL = new AdminInfoBLL();

        //写入一条管理员操作日志
        public void doAdminLog(string username, string ip, string detail, string result)
        {
            adminInfoBLL.Insert(new AdminInfo
            {
                UId = username,
                UIp = ip,
                Detail = detail,
                Result = result,
                State = 0,
                Createtime = DateTime.Now,
                Savetime = DateTime.Now
            });
        }
    }
}
