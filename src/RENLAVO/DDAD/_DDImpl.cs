/*
 * DDInterface is the lazily created global entry point to the IAP, ad, log, rate and more-apps
 * services, and its sInstance builds a DDMobileImpl. DDImpl fills those properties from five type
 * parameters. It creates each service with its parameterless constructor on first access and
 * reuses it afterwards. IDDIAPCallback only holds the delegate types the IAP code calls back with.
 */
namespace RENLAVO
{
internal abstract class DDInterface
{
	private static DDInterface _sInstance = null; 

	public static DDInterface sInstance
	{
		get {
			if (_sInstance == null)
			{
					_sInstance = new DDMobileImpl();
			}
			return _sInstance;
		}
	}
	public abstract IDDIAP iap{get;}
	public abstract IDDAD ad{get;}
	public abstract IDDLOG log{get;}
	public abstract IDDRATE rate{get;}
	public abstract IDDMoreApps moreapps{get;}

}

/// <summary>
/// The private constructor means the class is never instantiated; only its nested delegates are
/// used.
/// </summary>
public sealed class IDDIAPCallback
{
    private IDDIAPCallback()
    {
    }
    public delegate void OnBought(System.Collections.Generic.HashSet<string> aItemIDs);
    public delegate void OnBuy(string aItemID, string errInfo);
    public delegate void OnRestore(string aItemID);
}
/// <summary>
/// The new() constraints are what let each getter call new on its type parameter.
/// </summary>
internal class DDImpl<IAPCLASS, ADCLASS,LOGCLASS,RATECLASS,MOREAPPSCLASS> : DDInterface
where IAPCLASS : class, IDDIAP, new()
where ADCLASS : class, IDDAD, new()
where LOGCLASS : class, IDDLOG, new()
where RATECLASS : class, IDDRATE, new()
where MOREAPPSCLASS : class, IDDMoreApps, new()
{
	private IDDIAP mIapImpl;
	private IDDAD mAdImpl;
	private IDDLOG mLogImpl;
	private IDDRATE mRateImpl;
	private IDDMoreApps mMoreappsImpl;
	public override IDDIAP iap{
		get {
			if(mIapImpl == null)
			{
				mIapImpl = new IAPCLASS();
			}
			return mIapImpl;
		}
	}

	public override IDDAD ad{
		get {
			if(mAdImpl == null)
			{
				mAdImpl = new ADCLASS();
			}
			return mAdImpl;
		}
	}
	public override IDDLOG log{
		get {
			if(mLogImpl == null)
			{
				mLogImpl = new LOGCLASS();
			}
			return mLogImpl;
		}
	}
	public override IDDRATE rate{
		get {
			if(mRateImpl == null)
			{
				mRateImpl = new RATECLASS();
			}
			return mRateImpl;
		}
	}
	public override IDDMoreApps moreapps {
		get
		{
			if (mMoreappsImpl == null)
			{
				mMoreappsImpl = new MOREAPPSCLASS();
			}
			return mMoreappsImpl;
		}
	}
}
}
