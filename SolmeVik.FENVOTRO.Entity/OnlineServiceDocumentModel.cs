/*
 * Holds one online-service document record as a plain mutable set of values. Each public property
 * reads and writes its own private backing field, with no validation, conversion or side effects.
 * Nullable Int64? and DateTime? members can hold "no value". PkId, DocumentPkId, DocumentSequence,
 * DocumentDate and Quality always hold a value, defaulting to 0 or DateTime.MinValue when never
 * assigned. Several members come in pairs, such as ServiceStatus and ServiceStatusStr, but nothing
 * here keeps a pair in step, so whoever fills the object must set both. Instances are collected in
 * the List carried by OnlineServiceModel.
 */
using System;
using System.Diagnostics;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.FENVOTRO.Entity
{
    public class OnlineServiceDocumentModel
    {
		#region Fields

		/// <summary>
		/// Every backing field is marked Never so the debugger shows each value once, under its
		/// public property, rather than twice.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64 pkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64 documentPkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? itPkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String documentNumber;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime documentDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String documentDesc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String documentType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64 documentSequence;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String documentStatus;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? customerPkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String customerId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String customerName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String hasService;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? onlineEmployeePkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String onlineEmployeeName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? taskEmployeePkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String taskEmployeeName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? programmerPkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? serviceEmployeePkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? customerStatusPkId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String programmerName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? beginTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? endTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? serviceFinishedDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? actDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String customerStatusName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String serviceEmployeeName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String reasonId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String reasonText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String systems;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String note;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int32 quality;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String teamViewerId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String teamViewerPassword;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String serviceStatus;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String createdBy;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? createdDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String modifiedBy;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? modifiedDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String isOnline;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String requestEmployeePhone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String itName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String connectionType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Int64? sequence;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String customerEmotionType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String customerGroupId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String isCustomerFault;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String decideNote;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String time;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String serviceStatusStr;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String isOnlineStr;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private String customerEmotionTypeStr;

		#endregion		
		
		#region Properties
        /// <summary>
        /// Like every property in this region, a direct pass-through to its field: the setter
        /// stores the value as given, so null strings and any numeric value reach the field
        /// unchanged.
        /// </summary>
        public Int64 PkId
	    {
		    get { return this.pkId;}
		    set { this.pkId = value;}
	    }
        
        public Int64 DocumentPkId
	    {
		    get { return this.documentPkId;}
		    set { this.documentPkId = value;}
	    }
        
        public Int64? ITPkId
	    {
		    get { return this.itPkId;}
		    set { this.itPkId = value;}
	    }
        
        public String DocumentNumber
	    {
		    get { return this.documentNumber;}
		    set { this.documentNumber = value;}
	    }
        
        /// <summary>
        /// Returns DateTime.MinValue until assigned, because the backing field is not nullable.
        /// </summary>
        public DateTime DocumentDate
	    {
		    get { return this.documentDate;}
		    set { this.documentDate = value;}
	    }
        
        public String DocumentDesc
	    {
		    get { return this.documentDesc;}
		    set { this.documentDesc = value;}
	    }
        
        public String DocumentType
	    {
		    get { return this.documentType;}
		    set { this.documentType = value;}
	    }
        
        /// <summary>
        /// Reads 0 when never set, which cannot be told apart from a real sequence of 0.
        /// </summary>
        public Int64 DocumentSequence
	    {
		    get { return this.documentSequence;}
		    set { this.documentSequence = value;}
	    }
        
        public String DocumentStatus
	    {
		    get { return this.documentStatus;}
		    set { this.documentStatus = value;}
	    }
        
        public Int64? CustomerPkId
	    {
		    get { return this.customerPkId;}
		    set { this.customerPkId = value;}
	    }
        
        public String CustomerId
	    {
		    get { return this.customerId;}
		    set { this.customerId = value;}
	    }
        
        public String CustomerName
	    {
		    get { return this.customerName;}
		    set { this.customerName = value;}
	    }
        
        public String HasService
	    {
		    get { return this.hasService;}
		    set { this.hasService = value;}
	    }
        
        public Int64? OnlineEmployeePkId
	    {
		    get { return this.onlineEmployeePkId;}
		    set { this.onlineEmployeePkId = value;}
	    }
        
        public String OnlineEmployeeName
	    {
		    get { return this.onlineEmployeeName;}
		    set { this.onlineEmployeeName = value;}
	    }
        
        public Int64? TaskEmployeePkId
	    {
		    get { return this.taskEmployeePkId;}
		    set { this.taskEmployeePkId = value;}
	    }
        
        public String TaskEmployeeName
	    {
		    get { return this.taskEmployeeName;}
		    set { this.taskEmployeeName = value;}
	    }
        
        public Int64? ProgrammerPkId
	    {
		    get { return this.programmerPkId;}
		    set { this.programmerPkId = value;}
	    }
        
        public Int64? ServiceEmployeePkId
	    {
		    get { return this.serviceEmployeePkId;}
		    set { this.serviceEmployeePkId = value;}
	    }
        
        public Int64? CustomerStatusPkId
	    {
		    get { return this.customerStatusPkId;}
		    set { this.customerStatusPkId = value;}
	    }
        
        public String ProgrammerName
	    {
		    get { return this.programmerName;}
		    set { this.programmerName = value;}
	    }
        
        /// <summary>
        /// Returns null when no begin time has been stored; no ordering against EndTime is enforced
        /// on set.
        /// </summary>
        public DateTime? BeginTime
	    {
		    get { return this.beginTime;}
		    set { this.beginTime = value;}
	    }
        
        public DateTime? EndTime
	    {
		    get { return this.endTime;}
		    set { this.endTime = value;}
	    }
        
        public DateTime? ServiceFinishedDate
	    {
		    get { return this.serviceFinishedDate;}
		    set { this.serviceFinishedDate = value;}
	    }
        
        public DateTime? ActDate
	    {
		    get { return this.actDate;}
		    set { this.actDate = value;}
	    }
        
        public String CustomerStatusName
	    {
		    get { return this.customerStatusName;}
		    set { this.customerStatusName = value;}
	    }
        
        public String ServiceEmployeeName
	    {
		    get { return this.serviceEmployeeName;}
		    set { this.serviceEmployeeName = value;}
	    }
        
        public String ReasonId
	    {
		    get { return this.reasonId;}
		    set { this.reasonId = value;}
	    }
        
        public String ReasonText
	    {
		    get { return this.reasonText;}
		    set { this.reasonText = value;}
	    }
        
        public String Systems
	    {
		    get { return this.systems;}
		    set { this.systems = value;}
	    }
        
        public String Note
	    {
		    get { return this.note;}
		    set { this.note = value;}
	    }
        
        /// <summary>
        /// No clamping or validation, so negative or very large values are stored as passed.
        /// </summary>
        public Int32 Quality
	    {
		    get { return this.quality;}
		    set { this.quality = value;}
	    }
        
        public String TeamViewerId
	    {
		    get { return this.teamViewerId;}
		    set { this.teamViewerId = value;}
	    }
        
        public String TeamViewerPassword
	    {
		    get { return this.teamViewerPassword;}
		    set { this.teamViewerPassword = value;}
	    }
        
        public String ServiceStatus
	    {
		    get { return this.serviceStatus;}
		    set { this.serviceStatus = value;}
	    }
        
        public String CreatedBy
	    {
		    get { return this.createdBy;}
		    set { this.createdBy = value;}
	    }
        
        public DateTime? CreatedDate
	    {
		    get { return this.createdDate;}
		    set { this.createdDate = value;}
	    }
        
        public String ModifiedBy
	    {
		    get { return this.modifiedBy;}
		    set { this.modifiedBy = value;}
	    }
        
        public DateTime? ModifiedDate
	    {
		    get { return this.modifiedDate;}
		    set { this.modifiedDate = value;}
	    }
        
        /// <summary>
        /// Setting this does not update IsOnlineStr; both must be assigned if they are meant to
        /// agree.
        /// </summary>
        public String IsOnline
	    {
		    get { return this.isOnline;}
		    set { this.isOnline = value;}
	    }

        public String RequestEmployeePhone
        {
            get { return this.requestEmployeePhone; }
            set { this.requestEmployeePhone = value; }
        }

        public String ITName
        {
            get { return this.itName; }
            set { this.itName = value; }
        }

        public String ConnectionType
        {
            get { return this.connectionType; }
            set { this.connectionType = value; }
        }

        /// <summary>
        /// Separate from DocumentSequence; reads null rather than 0 when never assigned.
        /// </summary>
        public Int64? Sequence
        {
            get { return this.sequence; }
            set { this.sequence = value; }
        }

        public String CustomerEmotionType
        {
            get { return this.customerEmotionType; }
            set { this.customerEmotionType = value; }
        }

        public String CustomerGroupId
        {
            get { return this.customerGroupId; }
            set { this.customerGroupId = value; }
        }
        
        public String IsCustomerFault
	    {
		    get { return this.isCustomerFault;}
		    set { this.isCustomerFault = value;}
	    }
        
        public String DecideNote
	    {
		    get { return this.decideNote;}
		    set { this.decideNote = value;}
	    }
        
        /// <summary>
        /// Plain text; nothing converts it to or from a time value.
        /// </summary>
        public String Time
	    {
		    get { return this.time;}
		    set { this.time = value;}
	    }
        
        /// <summary>
        /// Independent of ServiceStatus. Each property returns only what was last assigned to it.
        /// </summary>
        public String ServiceStatusStr
	    {
		    get { return this.serviceStatusStr;}
		    set { this.serviceStatusStr = value;}
	    }
        
        public String IsOnlineStr
	    {
		    get { return this.isOnlineStr;}
		    set { this.isOnlineStr = value;}
	    }
        
        /// <summary>
        /// Paired with CustomerEmotionType by name only; no code here derives one from the other.
        /// </summary>
        public String CustomerEmotionTypeStr
	    {
		    get { return this.customerEmotionTypeStr;}
		    set { this.customerEmotionTypeStr = value;}
	    }

        #endregion
		
	}
}
