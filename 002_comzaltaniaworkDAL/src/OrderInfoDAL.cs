using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：订单操作类
    public class OrderInfoDAL : BaseDAL<OrderInfo>
    {
    }
}
