using com.zaltania.work.Model;

namespace com.zaltania.work.DAL
{
    //类说明：套餐操作类
    public class MealInfoDAL : BaseDAL<MealInfo>
    {
    }
}
