/*
 * Join entity pairing one user id with one game id.
 */
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model
{
    public class UserGame : BaseInfo
    {
        public int UserID { get; set; }
        public int GameID { get; set; }
    }
}
