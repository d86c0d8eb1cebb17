/// <summary>
/// The date classes CalenderManager.TestDate checks.
/// </summary>
public enum CalenderManagerDateType
{
	NEWYEAR,
	NEWYEARS,
	VALENTINE,
	APRILFOOL,
	SEVENSTARS,
	HALLOWEEN,
	CHRISTMAS,
	NEWYEARSEVE,
	LUCKYDAY,
	TODAY
}
