namespace com.zaltania.work.UI
{
    //类说明：接口返回结果 {code, msg}
    public class Result<T1, T2>
    {
        public Result(T1 code, T2 msg)
        {
            this.code = code;
            this.msg = msg;
        }
        public T1 code { get; set; }
        public T2 msg { get; set; }
    }
}
