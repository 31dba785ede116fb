/*
 * Bundles a list and a single instance of each entity type for one view, so a page can show a
 * collection and one selected record together; any property the caller leaves unset stays null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace com.zaltania.work.Model.DTO
{
    public class ViewModels
    {
        public List<TypeInfo> Types { get; set; }
        public TypeInfo Type { get; set; }
        public List<UserInfo> Users { get; set; }
        public UserInfo User { get; set; }
        public List<GameInfo> Games { get; set; }
        public GameInfo Game { get; set; }
        public List<CardInfo> Cards { get; set; }
        public CardInfo Card { get; set; }
        public List<ItemInfo> Items { get; set; }
        public ItemInfo Item { get; set; }
        public List<MealInfo> Meals { get; set; }
        public MealInfo Meal { get; set; }
        public List<AboutInfo> Abouts { get; set; }
        public AboutInfo About { get; set; }

    }
}
