using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：黑名单操作类
    public class BlackInfoDAL : BaseDAL<BlackInfo>
    {
    }
}
