using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class extends <see cref="Dictionary{TKey, TValue}" /> to hold the
///  mediation settings for an ad vendor.
/// </summary>
public class MoPubMediationSetting : Dictionary<string, object>
{
	public MoPubMediationSetting(string adVendor)
    {
		// The "adVendor" key is always present, so adding it again throws.
		base.Add("adVendor", adVendor);
	}
}
