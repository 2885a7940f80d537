/*
 * Holds one protocol map entry: a symbol, an object form of it, the DLMS address and value,
 * per-version device-type lists and extra string settings. DlmsObject carries the logical name,
 * interface class, attribute or method index, data type, value and allowed values. The nested
 * enums name the kinds of extra settings and their values, while MeasType and MeasTag pair a
 * measurement data type with a period and a physical type with a tag value. Clone copies only the
 * symbol and its object form.
 */
using Gurux.DLMS;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process
{
    internal class MapObject
        : ICloneable
    {
        /// <summary>
        /// Both constructors start this as an empty DlmsObject, so it is not null until a null is
        /// assigned.
        /// </summary>
        private DlmsObject _dlmsObjectInfo;
        internal string Symbol { get; }
        internal object SymbolObject { get; }
        internal DlmsObject DlmsObjectInfo
        {
            get => _dlmsObjectInfo;
            set => _dlmsObjectInfo = value;
        }
        /// <summary>
        /// Per DLMS version, the device types that support this object; MapObjectCheck searches it
        /// to pick a matching version.
        /// </summary>
        internal Dictionary<DlmsVersion, string[]> Version { get; } = new();
        /// <summary>
        /// Free-form string settings, empty until filled.
        /// </summary>
        internal Dictionary<string, string> Extended { get; } = new();
        internal MapObject(string symbol)
        {
            Symbol = symbol;
            // With no separate object form, the symbol string itself serves as one.
            SymbolObject = symbol;
            _dlmsObjectInfo = new DlmsObject();
        }
        internal MapObject(string symbol, object symbolObject)
        {
            Symbol = symbol;
            SymbolObject = symbolObject;
            _dlmsObjectInfo = new DlmsObject();
        }
        public object Clone()
        {
            // The copy gets a fresh empty DlmsObject and empty Version and Extended tables, so
            // none of the source's map data is carried over.
            return new MapObject(Symbol, SymbolObject);
        }
        internal enum View
        {
            CaptureObject,
            ProfileScaler,
        }
        internal enum Format
        {
            Ip,
            Seconds,
            GsmModuleType,
            GsmModuleState,
            GsmModule,
            States,
        }
        internal enum Operation
        {
            Read,
            Write,
        }
        internal enum Standart
        {
            None,
            Internal,
            Sto,
        }
        /// <summary>
        /// One member for each setting enum above: View, Format, Operation and Standart.
        /// </summary>
        internal enum ExtendedType
        {
            View,
            Format,
            Operation,
            Standart,
        }
        /// <summary>
        /// Tells whether DlmsObject.Index counts an attribute or a method of the object.
        /// </summary>
        internal enum IndexType
        {
            Attribute,
            Method
        }
        internal class MeasType
        {
            public string DataType;
            public string Period;
            /// <summary>
            /// Period stays null when not given.
            /// </summary>
            public MeasType(string dataType, string? period = null)
            {
                DataType = dataType;
                Period = period;
            }
        }
        internal class MeasTag
        {
            internal string PhysType;
            internal string TagValue;
            internal MeasTag(string physType, string tagValue)
            {
                PhysType = physType;
                TagValue = tagValue;
            }
        }
        internal class DlmsObject
        {
            internal string LogicalName { get; }
            internal ObjectType ObjectClass { get; }
            internal int Index { get; }
            internal IndexType IndexType { get; }
            internal DataType DataType { get; }
            internal object Value { get; }
            internal object AttributeAvailableValues { get; }
            internal DlmsObject(string logicalName, ObjectType objectClass
                , IndexType indexType, int index, DataType dataType
                , object? value = null, object? attributeAvailableValues = null)
            {
                LogicalName = logicalName;
                ObjectClass = objectClass;
                IndexType = indexType;
                Index = index;
                DataType = dataType;
                Value = value;
                AttributeAvailableValues = attributeAvailableValues;
            }
            /// <summary>
            /// Empty address: blank logical name, default class and data type, attribute index 0;
            /// Value and AttributeAvailableValues stay null.
            /// </summary>
            internal DlmsObject()
            {
                LogicalName = "";
                ObjectClass = default;
                IndexType = IndexType.Attribute;
                Index = 0;
                DataType = default;
            }
        }
    }
}
