/// <summary>
/// Share targets: Native is 0, followed by Facebook, Twitter and Whatsapp.
/// </summary>
public enum ShareType
{
    Native,
    Facebook,
    Twitter,
    Whatsapp,
}
