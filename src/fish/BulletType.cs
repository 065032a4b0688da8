namespace fish
{
    /// <summary>
    /// Bullet statuses of a gun, counted among the gun status ids (BY_GlobalData.GUN_STATUS_*).
    /// </summary>
    public enum BulletType
    {
        Violent2 = 7,       //暴击
        Violent3 = 8,       //致命暴击
    }
}
