using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：会员游戏操作类
    public class UserGameDAL : BaseDAL<UserGame>
    {
    }
}
