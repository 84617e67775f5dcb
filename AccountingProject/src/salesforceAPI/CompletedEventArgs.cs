/*
 * Declares one event-argument type per asynchronous partner-service operation. Each derives from
 * AsyncCompletedEventArgs and passes the error, the cancellation flag and the user state straight
 * to its base constructor. None adds a member, so a handler sees only Error, Cancelled and
 * UserState from the base class. SforceService's calls are synchronous, and it builds none of
 * these types.
 */
using System;
using System.ComponentModel;

namespace AccountingProject.salesforceAPI
{
	// Arguments of the asynchronous calls of the partner service; each would carry its call's result.
	public class convertLeadCompletedEventArgs : AsyncCompletedEventArgs { public convertLeadCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// With no result member, a handler can tell success only by Error being null and Cancelled
	/// being false.
	/// </summary>
	public class createCompletedEventArgs : AsyncCompletedEventArgs { public createCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// Every constructor takes its arguments in the base class's order: error, then cancelled, then
	/// userState. This differs from the list client's event arguments, which take a results array
	/// first.
	/// </summary>
	public class describeDataCategoryGroupStructuresCompletedEventArgs : AsyncCompletedEventArgs { public describeDataCategoryGroupStructuresCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class describeDataCategoryGroupsCompletedEventArgs : AsyncCompletedEventArgs { public describeDataCategoryGroupsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// UserState returns the object given when the asynchronous call started, unchanged, so
	/// handlers of overlapping calls can tell them apart.
	/// </summary>
	public class describeGlobalCompletedEventArgs : AsyncCompletedEventArgs { public describeGlobalCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class describeLayoutCompletedEventArgs : AsyncCompletedEventArgs { public describeLayoutCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class describeSObjectCompletedEventArgs : AsyncCompletedEventArgs { public describeSObjectCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class describeSObjectsCompletedEventArgs : AsyncCompletedEventArgs { public describeSObjectsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class describeSoftphoneLayoutCompletedEventArgs : AsyncCompletedEventArgs { public describeSoftphoneLayoutCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class describeTabsCompletedEventArgs : AsyncCompletedEventArgs { public describeTabsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class emptyRecycleBinCompletedEventArgs : AsyncCompletedEventArgs { public emptyRecycleBinCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// None of these types calls the protected RaiseExceptionIfNecessary of the base class, so
	/// reading any property never throws, even when Error is set.
	/// </summary>
	public class getDeletedCompletedEventArgs : AsyncCompletedEventArgs { public getDeletedCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class getServerTimestampCompletedEventArgs : AsyncCompletedEventArgs { public getServerTimestampCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class getUpdatedCompletedEventArgs : AsyncCompletedEventArgs { public getUpdatedCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class getUserInfoCompletedEventArgs : AsyncCompletedEventArgs { public getUserInfoCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class invalidateSessionsCompletedEventArgs : AsyncCompletedEventArgs { public invalidateSessionsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class mergeCompletedEventArgs : AsyncCompletedEventArgs { public mergeCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class processCompletedEventArgs : AsyncCompletedEventArgs { public processCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// queryAll and queryMore get separate types, so one handler signature cannot be attached to
	/// both completion events.
	/// </summary>
	public class queryAllCompletedEventArgs : AsyncCompletedEventArgs { public queryAllCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class queryMoreCompletedEventArgs : AsyncCompletedEventArgs { public queryMoreCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class resetPasswordCompletedEventArgs : AsyncCompletedEventArgs { public resetPasswordCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// The base class stores Error, Cancelled and UserState once, at construction, and exposes them
	/// through read-only properties.
	/// </summary>
	public class retrieveCompletedEventArgs : AsyncCompletedEventArgs { public retrieveCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class searchCompletedEventArgs : AsyncCompletedEventArgs { public searchCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class sendEmailCompletedEventArgs : AsyncCompletedEventArgs { public sendEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	public class setPasswordCompletedEventArgs : AsyncCompletedEventArgs { public setPasswordCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
	/// <summary>
	/// This is the last of twenty-five such types. Adding another operation means repeating the
	/// same three-argument constructor pattern.
	/// </summary>
	public class undeleteCompletedEventArgs : AsyncCompletedEventArgs { public undeleteCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { } }
}
