using UnityEngine;

namespace Advertisement.AdRewards
{
	/**
	  * Class containing reward information when viewing an Ad
	  */
	public class AdRewardInfo
	{

		/**
		  * The possible results of a Reward action
		  */
		public enum eRewardResult
		{
			/// <summary>
			/// REWARD_SUCCESS is the first member, so it is also the default value of an unset
			/// eRewardResult.
			/// </summary>
			REWARD_SUCCESS,
			REWARD_FAILED
		}

		/**
		  * The flow key used when recording a reward
		  */
		public const string REWARD_FLOW_KEY = "Reward";

		/**
		  * The key used to store the Reward status.  
		  * @see AdRewardInfo.eRewardResult.REWARD_SUCCESS, AdRewardInfo.eRewardResult.REWARD_FAILED
		  */
		public const string REWARD_STATUS_KEY = "RewardStatus";

		/**
		  * Reward information key
		  */
		public const string REWARD_INFO = "AdRewardInfo";

		/**
		  * The default reward that is given if none are defined
		  */
		public const float DEFAULT_REWARD_VALUE = 0.0f;

		/**
		  * The reward/currency type for the Reward.
		  */
		private string m_CurrencyType;

		/**
		  * The reward amount
		  */
		private float m_Amount;

		/**
		  * The Advertisement ID that was watched for the Reward
		  */
		private string m_AdvertisementID;

		/**
		  * Constructs an AdRewardInfo with an amount.
		  * @param amount The reward amount
		  */
		public AdRewardInfo(float amount)
		{
			// Currency type and advertisement ID stay null with this constructor; only the amount
			// is set.
			m_Amount = amount;
		}

		/**
		  * Constructs an AdRewardInfo object with a currency type, amount and advertisement ID.  
		  * @param currencyType  The type of currency for rewarding.
		  * @param amount The amount of the specified currency.  
		  * @param advertisementID The advertisement id for the currently ad requested.
		  */
		public AdRewardInfo (string currencyType, float amount, string advertisementID)
		{
			// Values are fixed here; the class exposes only getters, so the reward cannot change
			// after construction.
			m_CurrencyType = currencyType;
			m_Amount = amount;
			m_AdvertisementID = advertisementID;
		}

		/**
		  * The currency/reward type for the Ad
		  */
		public string CurrencyType
		{
			get{ return m_CurrencyType; }
		}

		/**
		  * The currency/reward amount for the Ad
		  */
		public float Amount
		{
			// The amount is not validated, so zero or negative values pass through as given.
			get{ return m_Amount; }
		}

		/**
		  * The advertisement ID associated with the reward
		  */
		public string AdvertisementID
		{
			get{ return m_AdvertisementID; }
		}

	}
}
