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

        //返回登录会话cookie的值：由用户Id、ip、密码MD5与固定密钥得出，登录时写入，BaseController校验
        public string GetSessionHash(int id, string ip, string password)
        {
            string sessionKey = GetMD5Hash(id.ToString() + "k;nhowahfktq;wth");
            return GetMD5Hash(id.ToString() + ip + password + sessionKey);
        }
    }
}
