/*
 * Defines the entries that a DLMS map is made of. A HesDlms links a HES-side object (a plain
 * string symbol, a HesObjectMeasType or a HesObjectMeasTag) to one DlmsObjectInfo, along with a
 * read sequence and a capture flag. DlmsObjectInfo is fixed when it is constructed, while HesDlms
 * receives its info afterwards through AddDlmsObjectInfo.
 */
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map
{
    public class HesDlms
    {
		/// <summary>
		/// Stays null until AddDlmsObjectInfo is called. Every entry that the map loaders add to
		/// their lists has it set.
		/// </summary>
		private DlmsObjectInfo _dlmsObjectInfo;

        public object HesObject { get; }

        public int ReadSequence { get; }

        public bool NeedCapture { get;  }

        public DlmsObjectInfo DlmsObjectInfo => _dlmsObjectInfo;

        private Dictionary<PropType, object> AdditionalyProps { get; set; }

        /// <summary>
        /// Overload resolution picks this constructor for string symbols, and NeedCapture stays
        /// false.
        /// </summary>
        public HesDlms(string hesObject, int readSequence = 0)
        {
            HesObject = hesObject;
            ReadSequence = readSequence;
        }

        /// <summary>
        /// Used for measurement payloads typed as object, and is the only constructor that can set
        /// NeedCapture.
        /// </summary>
        public HesDlms(object hesObject, int readSequence = 0, bool capture = false)
        {
            HesObject = hesObject;
            ReadSequence = readSequence;
            NeedCapture = capture;
        }

        /// <summary>
        /// Replaces any earlier info rather than appending to it, which is why an object with both
        /// an attribute and a method needs two HesDlms entries.
        /// </summary>
        public void AddDlmsObjectInfo(DlmsObjectInfo dlmsObjectInfo)
        {
            _dlmsObjectInfo = dlmsObjectInfo;
        }
    }

    public class DlmsObjectInfo
    {
        public InfoType InfoType { get; }

        public string ObjectLogicalName { get; }

        public ObjectType ObjectClass { get; }

        public int Index { get; }

        public DataType DataType { get; }

        /// <summary>
        /// Holds the reference value text from the map, or null when it was absent or blank.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Null unless the map supplied Extended data.
        /// </summary>
        public Dictionary<string, string> Extended { get;  }

        internal MapObjectVersion Version { get; }

        internal DlmsObjectInfo(InfoType infoType, string objectLogicalName, ObjectType objectClass,
            int index, DataType type, object value = null, MapObjectVersion version = null, Dictionary<string, string> extended = null)
        {
            InfoType = infoType;
            ObjectLogicalName = objectLogicalName;
            ObjectClass = objectClass;
            Index = index;
            DataType = type;
            Value = value;
            Extended = extended;
            Version = version;
        }
    }

    internal class HesObjectMeasType
    {
        public string MeasType;

        public string Period;

        public HesObjectMeasType(string measType, string period = null)
        {
            this.MeasType = measType;
            this.Period = period;
        }
    }
    internal class HesObjectMeasTag
    {
        public string PhysType;

        public string TagCategory;

        public string TagValue;

        public HesObjectMeasTag(string physType, string tagCategory, string tagValue)
        {
            this.PhysType = physType;
            this.TagCategory = tagCategory;
            this.TagValue = tagValue;
        }
    }
}
