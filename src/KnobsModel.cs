/*
 * The server's tuning knobs ("knobs" data): each feature's configuration is a JSON object under its
 * own key. A missing configuration reads as an empty JsonDictionary.
 */
using System.Collections;
using pririto.storage;

public class KnobsModel : DefaultModel
{
	public const string PROGRESSIVE_JACKPOT = "progressive_jackpot";
	public const string UPDATE_PROMPT = "update_prompt";
	public const string NEWS_FLASH = "news_flash";
	public const string RNG_GOD_ENABLED = "rng_god_enabled";

	public KnobsModel() {}
	public KnobsModel(IDictionary data) : base(data) {}

	private JsonDictionary getConfiguration(string key)
	{
		if (mainDataSource == null || !mainDataSource.Contains(key))
		{
			return new JsonDictionary();
		}
		return new JsonDictionary(mainDataSource[key] as IDictionary);
	}

	public JsonDictionary getProgressiveJackpotConfiguration()
	{
		return getConfiguration(PROGRESSIVE_JACKPOT);
	}

	public JsonDictionary getUpdatePromptConfiguration()
	{
		return getConfiguration(UPDATE_PROMPT);
	}

	public JsonDictionary getNewsFlashConfiguration()
	{
		return getConfiguration(NEWS_FLASH);
	}

	/// <summary>
	/// The RNG god is on unless the knobs switch it off.
	/// </summary>
	public bool IsRNGGodEnabled()
	{
		if (mainDataSource == null || !mainDataSource.Contains(RNG_GOD_ENABLED))
		{
			return true;
		}
		return new JsonDictionary(mainDataSource).getBool(RNG_GOD_ENABLED);
	}
}
