/*
 * Reads and writes the user's email, license key, license flag and autoscale factor as keys of one
 * config file. The getters read the file on each call, with defaults of an empty string, false and
 * 1. The setters write their keys and save the file at once.
 */
using System;

public class UserInfo : IDisposable
{
	private Utils utils;

	private ConfigFile cfg_file;

	private UserInfoData user_info_data;

	public UserInfo()
	{
		user_info_data = new UserInfoData();
		utils = new Utils();
		cfg_file = new ConfigFile("app_resu_noitamrofni");
	}

	private void dispose()
	{
		utils?.Dispose();
		cfg_file?.Dispose();
	}

	public UserInfoData Get_All()
	{
		user_info_data.email = cfg_file.ReadKeyStr("email", "");
		user_info_data.license_key = cfg_file.ReadKeyStr("license_key", "");
		user_info_data.licensed = cfg_file.ReadKeyBool("licensed", in_default: false);
		user_info_data.autoscale_factor = cfg_file.ReadKeyFloat("autoscale_factor", 1f);
		// The same UserInfoData instance is refilled and returned on every call, so a result from
		// an earlier call also shows the new values.
		return user_info_data;
	}

	public string Get_Email()
	{
		return cfg_file.ReadKeyStr("email", "");
	}

	public float Get_AutoScale_Factor()
	{
		return cfg_file.ReadKeyFloat("autoscale_factor", 1f);
	}

	public void Set_All(UserInfoData _user_info_data)
	{
		user_info_data = _user_info_data;
		cfg_file.WriteKeyStr("email", _user_info_data.email);
		// Unlike Set_AutoScale_Factor, this method applies no range check to the autoscale factor.
		cfg_file.WriteKeyStr("license_key", user_info_data.license_key);
		cfg_file.WriteKeyBool("licensed", user_info_data.licensed);
		cfg_file.WriteKeyFloat("autoscale_factor", user_info_data.autoscale_factor);
		cfg_file.SaveToFile();
	}

	public void Set_AutoScale_Factor(float autoscale_factor)
	{
		// Values outside 1 to 2 are stored as 1, so 2.5 saves 1 while 1.25 saves 1.25.
		if (autoscale_factor < 1f || autoscale_factor > 2f)
		{
			autoscale_factor = 1f;
		}
		cfg_file.WriteKeyFloat("autoscale_factor", autoscale_factor);
		cfg_file.SaveToFile();
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			dispose();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
