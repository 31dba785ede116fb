using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：会员操作类
    public class UserInfoDAL : BaseDAL<UserInfo>
    {
    }
}
