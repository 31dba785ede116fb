using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：闪卡操作类
    public class CardInfoDAL : BaseDAL<CardInfo>
    {
    }
}
