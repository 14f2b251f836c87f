/*
 * Wraps one connection-info value of any type so that equality, hashing and text all depend on
 * that value alone. The value is fixed at construction and read back through GetDbConnectionInfo.
 */
namespace DbConnections
{
    [System.Diagnostics.DebuggerDisplay("\\{ DbConnectionInfo = {DbConnectionInfo} }", Type = "<Anonymous Type>")]
    internal sealed class ConnectionInfoWrapper<TDbConnectionInfo>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly TDbConnectionInfo dbConnectionInfo;
	
	    [System.Runtime.CompilerServices.CompilerGenerated]
	    public TDbConnectionInfo GetDbConnectionInfo()
	    {
	        return dbConnectionInfo;
	    }
	
		[System.Diagnostics.DebuggerHidden]
		public ConnectionInfoWrapper(TDbConnectionInfo DbConnectionInfo)
		{
			dbConnectionInfo = DbConnectionInfo;
		}
	
		[System.Diagnostics.DebuggerHidden]
		public override bool Equals(object value)
		{
			var anonymousType = value as ConnectionInfoWrapper<TDbConnectionInfo>;
			// Same reference gives true; null or another type fails the cast and gives false;
			// otherwise the default comparer decides, treating two null values as equal.
			return (object)this == anonymousType || (anonymousType != null && System.Collections.Generic.EqualityComparer<TDbConnectionInfo>.Default.Equals(dbConnectionInfo, anonymousType.dbConnectionInfo));
		}
	
		[System.Diagnostics.DebuggerHidden]
		public override int GetHashCode()
		{
			var num = 591832062;
			// Mixes a fixed seed and multiplier with the value's hash, so equal values always hash
			// alike; a null value contributes zero.
			num = num * -1521134295 + System.Collections.Generic.EqualityComparer<TDbConnectionInfo>.Default.GetHashCode(dbConnectionInfo);
			return num;
		}
	
		[System.Diagnostics.DebuggerHidden]
		public override string ToString()
		{
			// Invariant formatting keeps output culture-independent, and doubled braces print
			// literally, e.g. "{ DbConnectionInfo = X }".
			return global::System.FormattableString.Invariant($"{{ DbConnectionInfo = {dbConnectionInfo} }}");
		}
	}
}
