using Microsoft.Win32;

internal class RegistrySettings
{
	private const string m_cZALVINIACoreRegRootKey = "Contoso Tools"; //do not modify
	/// <summary>
	/// Once set, this flag makes every later call in the process return at once (or return the
	/// default) without touching the registry again.
	/// </summary>
	private static bool m_bDeniedRegistryAccess;

	internal static void SaveSetting( string p_strAppKey, string p_strSection, string p_strValueName, string p_strValue )
	{
		if( m_bDeniedRegistryAccess ) return; //if access to the registry was already denied then exit
		try
		{
			RegistryKey regKey = null;
			// Every setting is stored under HKCU\Software\<root>\<app key>\<section>, and the
			// value name is the leaf. Opening with write access is required for SetValue.
			regKey = Registry.CurrentUser.OpenSubKey( "Software\\" + m_cZALVINIACoreRegRootKey + "\\" + p_strAppKey + "\\" + p_strSection, true ); 
			//open the subkey
			if( regKey == null ) //if the key could not be retrieved
			{
				//create the key
				Registry.CurrentUser.CreateSubKey( "Software\\" + m_cZALVINIACoreRegRootKey + "\\" + p_strAppKey + "\\" + p_strSection );
				// The key is reopened because this code writes through the writable handle from
				// OpenSubKey.
				regKey = Registry.CurrentUser.OpenSubKey( "Software\\" + m_cZALVINIACoreRegRootKey + "\\" + p_strAppKey + "\\" + p_strSection, true );
			}
			regKey.SetValue( p_strValueName, p_strValue ); //save the value to the registry key
			regKey.Close(); //close the registry key
		}
		catch
		{
			// Any exception, not only a permission error, disables all registry access for the
			// rest of the process.
			m_bDeniedRegistryAccess = true; //if the attempt to access the registry fails due to permissions
		}
	}

	internal static string GetSetting( string p_strAppKey, string p_strSection, string p_strValueName, string p_strDefaultValue )
	{
		if( m_bDeniedRegistryAccess ) return p_strDefaultValue; //if access to the registry was already denied then exit with default value
		string strValue = "";
		try
		{
			RegistryKey regKey = null;
			regKey = Registry.CurrentUser.OpenSubKey( "Software\\" + m_cZALVINIACoreRegRootKey + "\\" + p_strAppKey + "\\" + p_strSection, false ); //open the subkey
			if( regKey != null )
			{
				// The stored value is returned as text through ToString, and a missing value name
				// gives the default.
				strValue = regKey.GetValue( p_strValueName, p_strDefaultValue ).ToString();
				regKey.Close(); //close the registry key
			}
			else strValue = p_strDefaultValue;
			// Both a missing key and a missing value give the caller's default.
			return strValue; //return default value if the value name is not found
		}
		catch
		{
			m_bDeniedRegistryAccess = true; //if the attempt to access the registry fails due to permissions
			return p_strDefaultValue; //exit with default value
		}
	}

	/// <summary>
	/// The array is replaced only when the key exists. Otherwise the caller's array is left as it
	/// was.
	/// </summary>
	internal static void GetSettingNames( string p_strAppKey, string p_strSection, ref string[] p_strArrValueNames )
	{
		if( m_bDeniedRegistryAccess ) return; //if access to the registry was already denied then exit
		try
		{
			RegistryKey regKey = null;
			regKey = Registry.CurrentUser.OpenSubKey( "Software\\" + m_cZALVINIACoreRegRootKey + "\\" + p_strAppKey + "\\" + p_strSection, false ); //open the subkey
			if( regKey != null )
			{
				p_strArrValueNames = regKey.GetValueNames(); //get all the value names under the subkey
				regKey.Close(); //close the registry key
			}
		}
		catch
		{
			m_bDeniedRegistryAccess = true; //if the attempt to access the registry fails due to permissions
		}
	}

	internal static void DeleteSetting( string p_strAppKey, string p_strSection, string p_strValueName ) //delete a value under a registry subkey
	{
		if( m_bDeniedRegistryAccess ) return; //if access to the registry was already denied then exit
		RegistryKey regKey = null;
		regKey = Registry.CurrentUser.OpenSubKey( "Software\\" + m_cZALVINIACoreRegRootKey + "\\" + p_strAppKey + "\\" + p_strSection, true ); //open the subkey
		if( regKey == null ) return; //nothing to delete if the subkey does not exist
		// Passing false means a missing value name is ignored and nothing is thrown.
		regKey.DeleteValue( p_strValueName,false ); //delete the value
		regKey.Close(); //close the registry key
	}
}
