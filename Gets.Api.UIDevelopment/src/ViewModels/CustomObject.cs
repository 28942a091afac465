/*
 * Exposes a set of string properties that exist only at run time, so binding and property-grid
 * style consumers that ask ICustomTypeDescriptor see them as if they were declared members. Each
 * DynamicPropertyDescriptor is both the advertised property and the dictionary key under which its
 * value lives in CustomProperties. GetProperties turns the keys into the descriptor collection,
 * and GetValue reads back through the same key. Apart from properties, the descriptor reports no
 * attributes, events, converter, editor or defaults.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;

    public class CustomObject : ICustomTypeDescriptor
    {
        public CustomObject()
        {
            // Starts empty, so GetProperties returns an empty collection until callers add
            // descriptor/value pairs.
            this.CustomProperties = new global::System.Collections.Generic.Dictionary<DynamicPropertyDescriptor, string>();
        }

        public global::System.Collections.Generic.IDictionary<DynamicPropertyDescriptor, string> CustomProperties { get; private set; }

        public PropertyDescriptorCollection GetProperties()
        {
            var allProperties = this.CustomProperties.Keys;
            // Takes a snapshot of the current keys; descriptors added later appear only on the
            // next call.
            return new PropertyDescriptorCollection(allProperties.ToArray());
        }

        #region ICustomTypeDescriptor Members

        public string GetClassName()
        {
            return this.GetType().Name;
        }

        public AttributeCollection GetAttributes()
        {
            return new AttributeCollection(new Attribute[] { });
        }

        public string GetComponentName()
        {
            return this.GetType().Name;
        }

        public TypeConverter GetConverter()
        {
            return null;
        }

        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(global::System.Type editorBaseType)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return new EventDescriptorCollection(new EventDescriptor[] { });
        }

        public EventDescriptorCollection GetEvents()
        {
            return new EventDescriptorCollection(new EventDescriptor[] { });
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored: every dynamic property is returned whatever
            // attributes are asked for.
            return ((ICustomTypeDescriptor)this).GetProperties();
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Values are kept on this object itself, so it is always the owner of any descriptor
            // passed in.
            return this;
        }

        #endregion
        /// <summary>
        /// Describes one dynamic property; its instance, not just its name, is the key into the
        /// owning object's CustomProperties.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Reviewed by team")]
        public class DynamicPropertyDescriptor : PropertyDescriptor
        {
            private readonly string category;
            private readonly string description;

            public DynamicPropertyDescriptor(string propertyName) 
                : this(propertyName, null, null)
            {
            }

            /// <summary>
            /// Category and description may be null, as the single-argument constructor passes
            /// them; no attributes are attached.
            /// </summary>
            public DynamicPropertyDescriptor(string propertyName, string category, string description) :
                base(propertyName, new Attribute[0])
            {
                this.category = category;
                this.description = description;
            }

            public override string Category
            {
                get
                {
                    return this.category;
                }
            }

            public override string Description
            {
                get
                {
                    return this.description;
                }
            }

            public override global::System.Type ComponentType
            {
                get { return typeof(CustomObject); }
            }

            /// <summary>
            /// Reported to consumers as read-only, and every value is typed as string.
            /// </summary>
            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override global::System.Type PropertyType
            {
                get { return typeof(string); }
            }

            public override bool CanResetValue(object component)
            {
                return true;
            }

            public override object GetValue(object component)
            {
                // Looks itself up in the component's dictionary; a descriptor not present there
                // makes the Dictionary indexer throw KeyNotFoundException, and a component that is
                // not a CustomObject fails the cast.
                return ((CustomObject)component).CustomProperties[this];
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                ((CustomObject)component).CustomProperties[this] = (string)value;
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
