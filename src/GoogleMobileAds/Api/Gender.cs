namespace GoogleMobileAds.Api
{
	/// Gender an attribute.
	public enum Gender
	{
		/// Gender is unknown.
		Unknown = 0,
		
		/// Gender is male.
		Male = 1,
		
		/// Gender is female.
		Female = 2
	}
}
