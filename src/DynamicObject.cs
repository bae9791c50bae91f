using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace UnshackleGUI
{
    /// <summary>
    /// What the profile grid edits: one property per parameter definition, in params.json order,
    /// read from and written into the dictionary it is given. A Bool definition edits as a bool,
    /// the others as text.
    /// </summary>
    public class DynamicObject : CustomTypeDescriptor
    {
        private readonly Dictionary<string, object> _values;
        private readonly List<UnshackleParameter> _definitions;

        public DynamicObject(Dictionary<string, object> values, List<UnshackleParameter> definitions)
        {
            _values = values;
            _definitions = definitions;
        }

        public override PropertyDescriptorCollection GetProperties() => GetProperties(null);

        public override PropertyDescriptorCollection GetProperties(Attribute[]? attributes)
        {
            // A fresh set of descriptors is built on every call over the same dictionary, so grid
            // edits land in the dictionary the caller passed in. Rows come in definition order.
            var properties = _definitions.Select(d => new ParameterProperty(d, _values)).ToArray<PropertyDescriptor>();
            return new PropertyDescriptorCollection(properties, true);
        }

        /// <summary>
        /// The grid is always handed this object as the owner of every row.
        /// </summary>
        public override object GetPropertyOwner(PropertyDescriptor pd) => this;

        private class ParameterProperty : PropertyDescriptor
        {
            private readonly Dictionary<string, object> _values;
            private readonly bool _isBool;

            public ParameterProperty(UnshackleParameter definition, Dictionary<string, object> values)
                : base(definition.Name, null)
            {
                _values = values;
                // The match is exact and case-sensitive, so only "Bool" edits as a checkbox.
                _isBool = definition.Type == "Bool";
            }

            public override Type ComponentType => typeof(DynamicObject);
            public override bool IsReadOnly => false;
            public override Type PropertyType => _isBool ? typeof(bool) : typeof(string);

            public override object GetValue(object component)
            {
                // A missing key reads as false for a Bool row and as "" for a text row.
                _values.TryGetValue(Name, out object val);
                if (_isBool) return val is bool b && b;
                return val?.ToString() ?? "";
            }

            public override void SetValue(object component, object value)
            {
                // The value is stored as the grid hands it over, a bool or a string, and listeners
                // are told it changed.
                _values[Name] = value;
                OnValueChanged(component, EventArgs.Empty);
            }

            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            /// <summary>
            /// Returning false means the grid never treats a value as changed from its default.
            /// </summary>
            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
