using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：商品操作类
    public class GoodInfoDAL : BaseDAL<GoodInfo>
    {
    }
}
