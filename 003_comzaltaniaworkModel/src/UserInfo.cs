/*
 * Entity for an account: login name, password and email, float Balance and Charge, and integer
 * VIP, Inviter and ShopLv values.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class UserInfo : BaseInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public float Balance { get; set; }
        public float Charge { get; set; }
        public int VIP { get; set; }
        public int Inviter { get; set; }
        public int ShopLv { get; set; }
    }
}
