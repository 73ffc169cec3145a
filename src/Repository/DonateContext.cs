using System.Web;
using System.Data.Entity.Core.Objects;
using Campaign.Models;

namespace Campaign.Repository
{
    /// <summary>
    /// Connects through the DonateModelContainer connection string. Each instance is short-lived:
    /// callers wrap it in using and save through it.
    /// </summary>
    public class DonateContext: ObjectContext
    {
        private IObjectSet<DonateModel> _donates;

        /// <summary> 
        ///  Initializes a new DonateContext object.
        /// </summary> 
        public DonateContext() : 
            base("name=DonateModelContainer", "DonateModelContainer")
        {
            _donates = CreateObjectSet<DonateModel>();
        }

        /// <summary> 
        ///  Gets an ObjectSet wrapper around the DonateModels EntitySet.
        /// </summary> 
        public IObjectSet<DonateModel> DonateModels
        {
            get { return _donates; }
            set { _donates = value; }
        }    
}
}
