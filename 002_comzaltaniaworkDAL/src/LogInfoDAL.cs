using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：操作日志操作类
    public class LogInfoDAL : BaseDAL<LogInfo>
    {
    }
}
