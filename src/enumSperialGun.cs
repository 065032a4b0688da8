/// <summary>
/// Special gun types (SpecialGunAttribute.m_iGunType).
/// </summary>
public enum enumSperialGun
{
    Gun_1401 = 1401,
}
