namespace EvdeVik.Framework
{
    //类说明：记录状态，0 正常，-2 删除
    public enum StateEnum
    {
        正常 = 0,
        删除 = -2
    }
}
