/*
 * XmlSerializer shape for an AspectConfiguration document, holding a Decoder value and an Aspects
 * list.
 */
namespace SolriRo
{
    [System.Xml.Serialization.XmlRoot(ElementName="AspectConfiguration")]
    public class AspectsXML
    {
        public Decoders Decoder { get; set; }
        public System.Collections.Generic.List<AspectConfig> Aspects { get; set; }
    }
}
