using System.Security.Cryptography;
using System.Text;

namespace com.zaltania.work.Framework
{
    //类说明：通用工具类
    public class UtilHelper
    {
        //返回文本的MD5值（32位小写十六进制）
        public string GetMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
