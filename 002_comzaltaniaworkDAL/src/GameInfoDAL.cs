using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：游戏操作类
    public class GameInfoDAL : BaseDAL<GameInfo>
    {
    }
}
