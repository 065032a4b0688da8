namespace Happy_BuYu.Game
{
    /// <summary>
    /// Shot props of the cannon; their numbers are the gun status numbers they give.
    /// </summary>
    public class BY_ShotProp
    {
        public enum PropType
        {
            /// <summary> 导弹炮台 </summary>
            Type_Turret_Missile = 7,
            /// <summary> 速射导弹炮台 </summary>
            Type_Turret_Missile_Speedy = 8,
        }
    }
}
