/*
 * Plain holder for one store row, with a private field and a matching get and set property for
 * each column and no logic or checks of its own.
 */
using UnityEngine;


namespace Happy_BuYu.Miner
{
    /// <summary>
    /// 金矿工商城表里面：道具的类
    /// </summary>
	public class BY_MinerStoreProp
	{
        private const string TAG = "BY_MinerStoreProp ";
		private int id;//道具编号
        private int number;//道具数量
        private string icon;//道具ICON
        private int type;//类型
        /// <summary>
        /// Jagged array; each inner array describes one packed item, and its layout is defined by
        /// whoever fills it.
        /// </summary>
        private int[][] includeItems;//道具包装信息
        private int price;//需要的价格
        private int showType;//显示类型
        private string note;//说明
        private string multinationalName;//国际化名称


		public BY_MinerStoreProp()
		{
			
		}

        /// <summary>
        /// Each property reads and writes its field directly, so callers can store any value,
        /// including negatives and nulls.
        /// </summary>
        public int Id
        {
            set { this.id = value; }
            get { return this.id; }
        }

        public int Number
        {
            set { this.number = value; }
            get { return this.number; }
        }

        public string Icon
        {
            set { this.icon = value; }
            get { return this.icon; }
        }

        public int Type
        {
            set { this.type = value; }
            get { return this.type; }
        }

        public int[][] IncludeItems
        {
            set { this.includeItems = value; }
            get { return this.includeItems; }
        }

        public int Price
        {
            set { this.price = value; }
            get { return this.price; }
        }

        public int ShowType
        {
            set { this.showType = value; }
            get { return this.showType; }
        }

        public string Note
        {
            set { this.note = value; }
            get { return this.note; }
        }


        public string MultinationalName
        {
            set { this.multinationalName = value; }
            get { return this.multinationalName; }
        }


		
	}
}
