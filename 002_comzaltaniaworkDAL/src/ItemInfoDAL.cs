using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：道具操作类
    public class ItemInfoDAL : BaseDAL<ItemInfo>
    {
    }
}
