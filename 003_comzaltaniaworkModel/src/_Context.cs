/*
 * Entity Framework context exposing one DbSet per stored entity; only the Info classes and
 * UserGame are mapped, while the DTO shapes, Powers and ViewModels are not.
 */
using System.Data.Entity;

namespace com.zaltania.work.Model
{
    public partial class _Context : DbContext
    {
        /// <summary>
        /// The name= form makes Entity Framework read the connection string called _Context from
        /// config and fail if that entry is absent.
        /// </summary>
        public _Context()
            : base("name=_Context")
        {
        }

        /// <summary>
        /// Virtual so proxies or test doubles can override the sets.
        /// </summary>
        public virtual DbSet<AdminInfo> AdminInfoes { get; set; }
        public virtual DbSet<AboutInfo> AboutInfoes { get; set; }
        public virtual DbSet<BlackInfo> BlackInfoes { get; set; }
        public virtual DbSet<CardInfo> CardInfoes { get; set; }
        public virtual DbSet<GameInfo> GameInfoes { get; set; }
        public virtual DbSet<GoodInfo> GoodInfoes { get; set; }
        public virtual DbSet<ItemInfo> ItemInfoes { get; set; }
        public virtual DbSet<LogInfo> LogInfoes { get; set; }
        public virtual DbSet<MealInfo> MealInfoes { get; set; }
        public virtual DbSet<OrderInfo> OrderInfoes { get; set; }
        public virtual DbSet<TypeInfo> TypeInfoes { get; set; }
        public virtual DbSet<UserInfo> UserInfoes { get; set; }
        public virtual DbSet<UserGame> UserGamees { get; set; }
    }
}
