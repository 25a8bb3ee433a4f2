using System;
using System.Collections.Generic;
using System.Xml;

namespace MELSALIO.Classes
{
	/// <summary>
	/// A tree of named string values and named sub-sections, read from and written to XML: an
	/// element with child elements is a section, a leaf element's text is a value.
	/// </summary>
	public class Options
	{
		private Dictionary<string, string> m_arValues = new Dictionary<string, string>();
		private Dictionary<string, Options> m_arSections = new Dictionary<string, Options>();

		public Options()
		{
		}

		/// <summary>Returns the value stored under the key, or the default when there is none.</summary>
		public string GetValue(string sKey, string sDefault)
		{
			string sValue;
			return m_arValues.TryGetValue(sKey, out sValue) ? sValue : sDefault;
		}

		public void SetValue(string sKey, string sValue)
		{
			m_arValues[sKey] = sValue ?? "";
		}

		/// <summary>Returns the named sub-section, creating it when it is missing.</summary>
		public Options GetOptions(string sName)
		{
			Options oSection;
			if (!m_arSections.TryGetValue(sName, out oSection))
			{
				oSection = new Options();
				m_arSections[sName] = oSection;
			}
			return oSection;
		}

		/// <summary>The children of the root element become this section's values and sections.</summary>
		public bool FromXmlString(string sXml)
		{
			try
			{
				XmlDocument oDocument = new XmlDocument();
				oDocument.LoadXml(sXml);
				FromElement(oDocument.DocumentElement);
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>False on a file that is missing, empty or not XML.</summary>
		public bool FromXmlFile(string sPath)
		{
			try
			{
				XmlDocument oDocument = new XmlDocument();
				oDocument.Load(sPath);
				FromElement(oDocument.DocumentElement);
				return true;
			}
			catch
			{
			}
			return false;
		}

		public bool ToXmlFile(string sPath)
		{
			try
			{
				XmlDocument oDocument = new XmlDocument();
				XmlElement oRoot = oDocument.CreateElement("Options");
				oDocument.AppendChild(oRoot);
				ToElement(oRoot);
				oDocument.Save(sPath);
				return true;
			}
			catch
			{
			}
			return false;
		}

		private void FromElement(XmlElement oElement)
		{
			foreach (XmlNode oNode in oElement.ChildNodes)
			{
				XmlElement oChild = oNode as XmlElement;
				if (oChild == null)
				{
					continue;
				}
				if (oChild.SelectSingleNode("*") != null)
				{
					GetOptions(oChild.Name).FromElement(oChild);
				}
				else
				{
					SetValue(oChild.Name, oChild.InnerText);
				}
			}
		}

		private void ToElement(XmlElement oElement)
		{
			foreach (KeyValuePair<string, string> oValue in m_arValues)
			{
				XmlElement oChild = oElement.OwnerDocument.CreateElement(oValue.Key);
				oChild.InnerText = oValue.Value;
				oElement.AppendChild(oChild);
			}
			foreach (KeyValuePair<string, Options> oSection in m_arSections)
			{
				XmlElement oChild = oElement.OwnerDocument.CreateElement(oSection.Key);
				oSection.Value.ToElement(oChild);
				// An empty section would read back as an empty value, so it is left out.
				if (oChild.HasChildNodes)
				{
					oElement.AppendChild(oChild);
				}
			}
		}
	}
}
