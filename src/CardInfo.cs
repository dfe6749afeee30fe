/*
 * One row of the Cards table: a card number and the name of the card's holder.
 */
using System;

namespace MIREVIK.DB.Data
{
    /// <summary>
    /// 卡信息
    /// </summary>
    public class CardInfo
    {
        public String CardNo { get; set; }     // 卡号
        public String UserName { get; set; }   // 持卡人
    }
}
