using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：管理员操作类
    public class AdminInfoDAL : BaseDAL<AdminInfo>
    {
    }
}
