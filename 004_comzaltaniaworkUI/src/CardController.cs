/*
 * Creates and soft-deletes card records for the user whose id is read from the "loginuser" cookie.
 * Insert prices an order from the user's own saved meal or from item choices in a JSON detail. It
 * scales the price by accounts and uses and may apply a VIP discount. Users whose State is not 1
 * are charged against their balance. The cards are stored first, the user is saved only after that
 * succeeds, and an admin log entry is written last. Del marks owned cards and their log entries
 * with State -2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using com.zaltania.work.BLL;
using com.zaltania.work.Framework;
using com.zaltania.work.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.zaltania.work.UI
{
    public class CardController : BaseController
    {
        /// <summary>
        /// These business-layer objects are created once per controller instance and shared by both
        /// actions.
        /// </summary>
        CardInfoBLL cardBLL = new CardInfoBLL();
        UserInfoBLL userBLL = new UserInfoBLL();
        ItemInfoBLL itemBLL = new ItemInfoBLL();
        TypeInfoBLL typeBLL = new TypeInfoBLL();
        GameInfoBLL gameBLL = new GameInfoBLL();
        MealInfoBLL mealBLL = new MealInfoBLL();
        LogInfoBLL logBLL = new LogInfoBLL();
        LogController log = new LogController();

        UtilHelper UtilHelper = new UtilHelper();

        /// <summary>
        ///  提交订单
        /// </summary> 
        /// <param name="gameid">游戏id</param> 
        /// <param name="times">使用次数</param> 
        /// <param name="num">充值账号数 </param> 
        /// <param name="detail">游戏信息 </param>   
        /// <param name="mealId">套餐Id </param>   
        /// <returns>ActionResult</returns>  
        public ActionResult Insert(string gameid, int times, int num, String detail, int mealId)
        {
            int userId;
            int.TryParse(System.Web.HttpContext.Current.Request.Cookies.Get("loginuser").Value, out userId);
            var user = userBLL.SearchList(m => m.Id == userId).FirstOrDefault();
            // A meal is used only if it belongs to the same user; otherwise the price comes from
            // the posted detail.
            var meal = mealBLL.SearchList(m => m.Id == mealId && m.UserId == userId).FirstOrDefault();
            var game = gameBLL.SearchList(m => m.CnName == gameid).FirstOrDefault();
            decimal amount = 0;
            string mealMsg = "", DiscountMsg = "";
            if (meal == null)
            {
                List<string> orderDetail = new List<string>();
                // Each key in the detail object is an item name and its value is the chosen
                // content.
                JObject jb = (JObject)JsonConvert.DeserializeObject(detail);
                // This keeps items whose Name appears anywhere in the raw detail text; the exact
                // match on the key happens in the loop.
                var items = itemBLL.SearchList(i=>i.GameId == game.Id && detail.IndexOf(i.Name)>-1).ToList();
                var types = typeBLL.SearchList(t=>t.GameId == game.Id).ToList();
                foreach (var item in jb)
                {
                    // Empty values are skipped, so they are neither priced nor described.
                    if (item.Value.ToString()!="")
                    {
                        var itemId = items.Where(i=>i.Name == item.Key).FirstOrDefault();
                        var queryType= itemId == null ? null : types.Where(t => t.Id == itemId.TypeId).FirstOrDefault();
                        // An unknown item or type stops the whole order before any charge.
                        if (queryType == null)
                        {
                            return Json(new { Code = -1, Msg = "选择内容成功，加载所需金额出错。" });
                        }
                        // Every non-empty key adds its item's price once, whatever the type.
                        amount += (decimal)itemId.Price;
                        if (queryType.Type==1)
                        {
                            orderDetail.Add(itemId.CnName + "：" + item.Value?.ToString());
                        } else if (queryType.Type == 2) {
                            // A type-2 group is stored as three entries: name, separator, count,
                            // so the count sits at index+2. With two items of type T, the first
                            // adds [T, "：", "1"] and the second finds T and raises the count to
                            // "2".
                            var index = orderDetail.IndexOf(queryType.CnName);
                            if (index>-1)
                            {
                                int count;
                                int.TryParse(orderDetail[index+2],out count);
                                orderDetail[index+2] = (++count).ToString();
                            }
                            else
                            {
                                orderDetail.Add(queryType.CnName);
                                orderDetail.Add("：");
                                orderDetail.Add("1");
                            }
                        }
                    }
                }
                // Joining with spaces makes a group read "T ： 2"; the "、空" fragment is removed
                // from the text.
                mealMsg = string.Join(" ", orderDetail).Replace("、空","");
            } else {
                mealMsg = meal.Descript;
                // The meal's own Detail replaces the posted detail, so the cards store the meal's
                // detail.
                detail = meal.Detail;
                amount = (decimal)meal.Price;
            }
            // For a unit price of 5, num 3 and times 2, the amount is 5 × 3 × 2 = 30.
            amount = amount * num;
            amount = amount * times;
            if (user.VIP > 0 && game.CnName == "虎牙")
            {
                // Each VIP level takes 10% off: VIP 2 gives 0.8, so 30 becomes 24. A VIP above 10
                // makes the amount negative, which ends at the final error response.
                Decimal Discount = (decimal)(1 - user.VIP*0.1);
                amount = amount * Discount;
            }
            if (amount >= 0)
            {
                // A negative num is rejected here, after pricing; num 0 passes and creates no
                // cards.
                if (num < 0)
                {
                    return Json(new { Code = -1, Msg = "购买的账号数输入不对。" });
                }
                //非信用用户扣除会员余额
                if (user.State == 1 || (decimal)user.Balance >= amount)
                {
                    #region 非信用用户验证并扣款
                    // Users with State 1 skip both the balance check and the deduction. For other
                    // users, amount is reused to hold the new balance.
                    if (user.State != 1)
                    {
                        amount = (decimal)user.Balance - amount;
                        user.Balance = (float)amount;
                    }
                    #endregion
                    #region 创建订单
                    // One card is built per account, and all cards share the same detail,
                    // description and use count.
                    List<CardInfo> cardList = new List<CardInfo>();
                    DateTime datetime = DateTime.Now;
                    for (int i = 0; i < num; i++)
                    {
                        string gameUrl = game.Url;
                        string cardNo = Guid.NewGuid().ToString();
                        string url = "http://" + gameUrl + "/index/index/places/index/key/" + cardNo;
                        // The stored Code is built from the request host and a fresh 32-digit GUID
                        // without hyphens.
                        cardNo = Guid.NewGuid().ToString("N");
                        CardInfo model = new CardInfo
                        {
                            GameId = game.Id,
                            UserId = userId,
                            TotalTimes = times,
                            UseTimes = 0,
                            Detail = detail,
                            Descript = mealMsg,
                            State = 0,//0次数未使用完，1次数使用完
                            Createtime = DateTime.Now,
                            Savetime = DateTime.Now,
                            Code = "http://" + Request.Url.Host + "?c=" + cardNo,
                        };
                        cardList.Add(model);
                    }
                    // If fewer cards than requested are inserted, the action returns before the
                    // user is saved, so the balance change is never stored.
                    if (InsertData(cardList) < num)
                    {
                        return Json(new { Code = -1, Msg = "创建订单失败。" });
                    }
                    // The balance is saved only after the cards were inserted.
                    userBLL.Update(user);
                    #endregion
                    string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                    log.doAdminLog(user.UserName, ip, "订单创建数量：" + num, "创建订单");
                    TimeSpan ts = DateTime.Now - datetime;
                    return Json(new { Code = 0, Msg = "创建订单成功。", OrderMsg = DiscountMsg });
                }
                else
                {
                    // Here amount still holds the total price that was required.
                    return Json(new { Code = -1, Msg = "余额不足，需要" + amount + "元。" });
                }
            }
            // This is reached only when the amount is negative.
            return Json(new { Code = -1, Msg = "选择内容成功，加载所需金额出错。" });
        }

        /// <summary>
        /// The caller compares this result with the number of cards requested.
        /// </summary>
        private int InsertData(List<CardInfo> list)
        {
            return cardBLL.Insert(list);
        }

        /// <summary>
        ///  批量删除
        /// </summary> 
        /// <param name="ids">卡密Id </param>   
        /// <returns>ActionResult</returns>  
        public ActionResult Del(int[] ids)
        {
            // Unlike Insert, int.Parse throws if the cookie value is not a number.
            int userId = int.Parse(System.Web.HttpContext.Current.Request.Cookies.Get("loginuser").Value);
            var curruser = userBLL.SearchList(m => m.Id == userId).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string warnMsg = "";
            for (int i = 0; i < ids.Length; i++)
            {
                int id = ids[i];
                // Ids that are not owned by the user, or that do not exist, are skipped without
                // any message.
                CardInfo model = cardBLL.SearchList(m => m.Id == id && m.UserId == userId).FirstOrDefault();
                if (model != null)
                {
                    // State -2 marks the card as deleted while keeping the record.
                    model.State = -2;
                    model.Savetime = DateTime.Now;
                    if (cardBLL.Update(model) == 0)
                    {
                        // Ids whose update changed nothing are collected as a comma-separated
                        // list.
                        warnMsg += model.Id.ToString() + ",";
                    }
                    // Log entries for the card are marked -2 even when the card update failed.
                    foreach (LogInfo logInfo in logBLL.SearchList(m => m.CardId == model.Id))
                    {
                        logInfo.State = -2;
                        logBLL.Update(logInfo);
                    }
                }
            }
            warnMsg = warnMsg == "" ? "删除成功！" : warnMsg;
            log.doAdminLog(curruser.UserName, ip, "删除账号：" + string.Join(",", ids), warnMsg);
            // The result code is taken from the message text: 0 only for the success text,
            // otherwise -1 with the failed ids.
            return Json(new { Code = warnMsg == "删除成功！" ? 0 : -1, Msg = warnMsg });
        }
    }
}
