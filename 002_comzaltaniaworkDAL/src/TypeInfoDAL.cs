using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：游戏分类操作类
    public class TypeInfoDAL : BaseDAL<TypeInfo>
    {
    }
}
