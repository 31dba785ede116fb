using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：关于我们操作类
    public class AboutInfoDAL : BaseDAL<AboutInfo>
    {
    }
}
