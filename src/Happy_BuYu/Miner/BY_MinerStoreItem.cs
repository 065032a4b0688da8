/*
 * Binds one Golden Miner store entry's UI widgets to its store data. The constructor fills the
 * widget fields from the GameObject, keeps the data, and fills in name, icons and price only for
 * energy items, placing the currency icon and price label side by side inside the button
 * background.
 */
using UnityEngine;
using Happy_BuYu.Miner;
using Happy_BuYu.GlobalVO;


namespace Happy_BuYu.Miner
{
    public class BY_MinerStoreItem
    {
        public enum StoreType
        {
            Type_Prop = 1,//道具类型
            Type_Energy = 2,//能源类型
        }
        private const string TAG = "BY_MinerStoreItem ";
        private GameObject go_Store;
        public StoreType type;
        public MinerStoreData storeData;

        public UIButton btn_Price;
        public UISprite spr_MoneyIcon;
        public UILabel lab_Price;
        public UISprite spr_Icon;
        public UISprite spr_BtnBg;
        public UILabel lab_Name; 
        public UISprite spr_limit;



        public BY_MinerStoreItem(GameObject go, MinerStoreData _storeData)
        {
            // Runs first, because every widget field used below is read from go.
            Sdk.Tools.SetUIFieldValue(go, this);
            this.go_Store = go;
            this.storeData = _storeData;

  
            
            go.name = "CloneItem_Energy_" + _storeData.num;
            if (_storeData != null)
            {
                this.type = _storeData.type;
                // Only energy entries are filled in here, so prop entries keep whatever the prefab
                // shows.
                if (this.type == BY_MinerStoreItem.StoreType.Type_Energy)
                {
                    // The name is the second element of includeItemsArr followed by a localized
                    // suffix.
                    this.lab_Name.text = _storeData.includeItemsArr[1] + TextLib.GetText("item_name_52");
                    UI_MinerEnergyExchange.self.AddClick(this.btn_Price.gameObject);
					PicLib.SetUISpriteByNum(spr_limit,"by_kg_tldh_iconsale");
					PicLib.SetUISpriteByNum(spr_Icon,_storeData.icon);
					PicLib.SetUISpriteByNum(spr_MoneyIcon ,BY_PropManage.GetPropIconName(_storeData.price[0]),true,40,40);
					this.lab_Price.text = _storeData.price[1].ToString();
					// Shifts the icon-plus-price pair so that it sits inside the button
					// background; for example, with a background of 200 and an icon of 40 and
					// label of 60, 100 - (200 - 100) / 2 = 50, so the icon goes to x = -50 and the
					// label to -10.
					int divWitdh = spr_BtnBg.width/2 - (spr_BtnBg.width - (spr_MoneyIcon.width + lab_Price.width))/2;
					this.spr_MoneyIcon.transform.localPosition = new Vector3(-1*divWitdh, this.spr_MoneyIcon.transform.localPosition.y, this.spr_MoneyIcon.transform.localPosition.z);
					// The label starts one icon width to the right of the icon, so the two never
					// overlap.
					this.lab_Price.transform.localPosition = new Vector3(-1*divWitdh+spr_MoneyIcon.width, this.lab_Price.transform.localPosition.y, this.lab_Price.transform.localPosition.z);
                }
            }
        }



    }
}
