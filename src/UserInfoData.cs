/// <summary>
/// Holds the four user settings that UserInfo reads and writes as config keys.
/// </summary>
public class UserInfoData
{
	public string email;

	public string license_key;

	public bool licensed;

	public float autoscale_factor;
}
