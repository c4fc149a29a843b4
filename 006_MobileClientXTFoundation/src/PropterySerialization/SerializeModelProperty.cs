using System;

 namespace MobileClientXT.Foundation.PropterySerialization
{
    /// <summary>
    /// Attribute for properties, marked to be serialized by the <see cref="ModelPropertySerializationService"/>
    /// All properties marked with this attribute will be serialized and also deserialized. The name of the serialized property is the property name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property,Inherited=false,AllowMultiple=false)]
    public sealed class SerializeModelProperty : Attribute
    {
        /// <summary>
        /// Defaults to true, so only an explicit false adds IsExportProperty="false" to the output.
        /// </summary>
        private bool isExportProperty = true;
        
        /// <summary>
        /// Stores the element name representing this property while XML serialization. 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Defines, if this is a custom export property. Custom export properties get serialized as xml-element attribute instead of an element
        /// This way, the property is not de-serialized again but only read externally
        /// </summary>
        public bool IsExportProperty { get { return isExportProperty; } set { isExportProperty = value; } }
    }
}
