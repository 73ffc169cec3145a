/*
 * Defines the donation entity that DonateContext persists, its payment state enum, and a wrapper
 * around that enum. The wrapper holds a DonateState, exposes it both as the enum and as an int
 * Value, and converts implicitly in both directions. Because of that, code can assign
 * DonateState.Paid directly to PaymentProgress. A null wrapper reads as Initial.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Campaign.Models
{
    public class DonateModel
    {
        int _id;                  
        string _firstName;       
        string _lastName;        
        string _address1;        
        string _address2;        
        string _city;            
        string _state;           
        string _zip;             
        string _emailAddress;  
        string _phoneAreaCode;   
        string _phonePrefix;     
        string _phoneNumber;     
        string _occupation;      
        decimal _amount;          
        int _count;              
        System.DateTime _modified; 
        DonateStateWrapper _paymentProgress;

        /// <summary>
        /// Every new record starts in the Initial state with State preset to "TX".
        /// </summary>
        public DonateModel()
        {
            this.PaymentProgress = DonateState.Initial;
            this.State = "TX";
        }

        public virtual int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [Display(Name = "First Name")]
        public virtual string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        [Display(Name = "Last Name")]
        public virtual string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        [Display(Name = "Address 1")]
        public virtual string Address1
        {
            get { return _address1; }
            set { _address1 = value; }
        }

        [Display(Name = "Address 2")]
        public virtual string Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }

        /// <summary>
        /// Of the properties here, only City, State and Zip are marked Required.
        /// </summary>
        [Required]
        public virtual string City
        {
            get { return _city; }
            set { _city = value; }
        }

        [Required]
        public virtual string State
        {
            get { return _state; }
            set { _state = value; }
        }

        [Required]
        public virtual string Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }

        [Display(Name="Email Address")]
        public virtual string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        [Display(Name="Area Code")]
        [RegularExpression(@"\d\d\d", ErrorMessage = "Area Code must be 3 digits.")]
        public virtual string PhoneAreaCode
        {
            get { return _phoneAreaCode; }
            set { _phoneAreaCode = value; }
        }

        [Display(Name="Phone Prefix")]
        public virtual string PhonePrefix
        {
            get { return _phonePrefix; }
            set { _phonePrefix = value; }
        }

        [Display(Name = "Phone Number")]
        public virtual string PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        public virtual string Occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        public virtual decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Process increments Count, and zero means no PayPal return has been recorded yet.
        /// </summary>
        public virtual int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public virtual System.DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        public virtual DonateStateWrapper PaymentProgress
        {
            get { return _paymentProgress; }
            set { _paymentProgress = value; }
        }
    }

	public enum DonateState
	{
        /// <summary>
        /// As the int Value, Initial is 0, Paid is 1 and Cancelled is 2.
        /// </summary>
        Initial,
        Paid,
        Cancelled,
	}
    public class DonateStateWrapper
    {
        #region Fields

        private DonateState _enumValue;

        #endregion

        #region Properties

        /// <summary>
        /// The setter casts without a range check, so setting 7 stores (DonateState)7, which is
        /// none of the named members.
        /// </summary>
        public int Value
        {
            get
            {
                return (int)_enumValue;
            }
            set
            {
                _enumValue = (DonateState)value;
            }
        }

        public DonateState EnumValue
        {
            get
            {
                return _enumValue;
            }
            set
            {
                _enumValue = value;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Each conversion from the enum creates a new wrapper.
        /// </summary>
        public static implicit operator DonateStateWrapper(DonateState ds)
        {
            return new DonateStateWrapper() { EnumValue = ds };
        }

        public static implicit operator DonateState(DonateStateWrapper dsw)
        {
            // A missing wrapper reads as Initial, so converting an unset PaymentProgress does not
            // throw.
            if (dsw == null)
                return DonateState.Initial;

            return dsw.EnumValue;
        }

        #endregion
    }
}
