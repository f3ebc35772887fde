/*
 * Writes named primitive values as XML elements and reads such elements back into a key/value
 * table. An instance works in one direction only: the writer constructor enables AddValue, and the
 * reader constructor loads every value at once, after which AddValue does nothing. Each AddValue
 * overload writes one empty element named after the key, with a "value" attribute and a
 * "value_type" tag, and also stores the value in m_values. Deserialize reads those tags back and
 * converts each text with the matching Convert method. A Hashtable is written as a container
 * element whose entries become child elements, and on reading it is rebuilt by a recursive
 * Deserialize call.
 */
using System;
using System.Collections;
using System.Xml;

namespace Ion.Framework.Data
{
	public class XmlSerializationInfo
	{
		/// <summary>
		/// Stays null in instances built from a reader, so every AddValue there returns at once and
		/// records nothing.
		/// </summary>
		private XmlWriter m_writer = null;
		/// <summary>
		/// Only read by Deserialize; stays null in instances built from a writer, which makes
		/// Deserialize return without reading.
		/// </summary>
		private XmlReader m_reader = null;
		/// <summary>
		/// Holds what AddValue wrote or what the reader constructor loaded; the indexer and
		/// GetEnumerator only read from it.
		/// </summary>
		private Hashtable m_values = new Hashtable();

		public XmlSerializationInfo( XmlWriter xmlWriter )
		{
			this.m_writer = xmlWriter;
		}

		/// <summary>
		/// The reader must be positioned on the container element, because Deserialize stops at the
		/// end tag carrying that element's name.
		/// </summary>
		public XmlSerializationInfo( XmlReader xmlReader )
		{
			this.m_reader = xmlReader;
			// All values are loaded here, so the indexer works as soon as the constructor returns.
			Deserialize(m_values);
		}

		#region ISerializationInfo operations
		/// <summary>
		/// Hashtable enumeration order is not the order in which the values were added or read.
		/// </summary>
		public IDictionaryEnumerator GetEnumerator()
		{
			return m_values.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// A missing key yields null; value types come back boxed, so the caller casts to the type
		/// that was written.
		/// </summary>
		public object this[string key]
		{
			get
			{
				if (m_values.ContainsKey(key))
				{
					return m_values[key];
				}
				return null;
			}
		}

		# region ISerializationInfo specific operations
		/// <summary>
		/// Writes, for example, AddValue("on", true) as &lt;on value="True" value_type="bool"/&gt;,
		/// and Deserialize reads it back with Convert.ToBoolean. The overloads below repeat this
		/// shape and differ only in the value_type tag.
		/// </summary>
		public void AddValue(string name, bool value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			// Convert.ToString formats with the current culture, and Deserialize parses with the
			// culture in effect when it runs, so both sides must agree for numbers and dates.
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "bool");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, byte value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "byte");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, char value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "char");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, DateTime value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "DateTime");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, decimal value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "decimal");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, double value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "double");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, float value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "float");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, int value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "int");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, long value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "long");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, object value, Type type)
		{
		}

		public void AddValue(string name, sbyte value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "sbyte");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, short value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "short");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, uint value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "uint");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, ulong value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "ulong");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, ushort value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "ushort");
			m_writer.WriteEndElement();
		}

		public void AddValue(string name, string value)
		{
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value", Convert.ToString(value));
			m_writer.WriteAttributeString("value_type", "string");
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the table as &lt;name value_type="hashtable"&gt; and writes one child element per
		/// entry through the scalar overloads, so the entries nest inside it.
		/// </summary>
		public void AddValue(string name, Hashtable value)
		{			
			if (null == m_writer)
			{
                return;
            }
			m_values[name] = value;
			m_writer.WriteStartElement(name);
			m_writer.WriteAttributeString("value_type", "hashtable");
			// A null entry value makes GetType throw, so every value in the table must be
			// non-null.
			IDictionaryEnumerator it = value.GetEnumerator();

			while (it.MoveNext())
			{
				// Dispatch uses the runtime type name, which is the CLR name: a boxed 5 has Name
				// "Int32" and goes to the int overload. Values of other types, such as a nested
				// Hashtable, match no branch and are not written.
				Type type = it.Value.GetType();
				if (type.Name == "bool" || type.Name == "Boolean")
				{
					// Each key is cast to string, so a table with a non-string key throws
					// InvalidCastException.
					AddValue((string) it.Key, (bool) it.Value);
				}
				else if (type.Name == "byte" || type.Name == "Byte")
				{
					AddValue((string) it.Key, (byte) it.Value);
				}
				else if (type.Name == "char" || type.Name == "Char")
				{
					AddValue((string) it.Key, (char) it.Value);
				}
				else if (type.Name == "DateTime")
				{
					AddValue((string) it.Key, (DateTime) it.Value);
				}
				else if (type.Name == "decimal" || type.Name == "Decimal")
				{
					AddValue((string) it.Key, (decimal) it.Value);
				}
				else if (type.Name == "double" || type.Name == "Double")
				{
					AddValue((string) it.Key, (double) it.Value);
				}
				else if (type.Name == "float" || type.Name == "Float" || type.Name == "Single")
				{
					AddValue((string) it.Key, (float) it.Value);
				}
				else if (type.Name == "int" || type.Name == "Int" || type.Name == "Int32")
				{
					AddValue((string) it.Key, (int) it.Value);
				}
				else if (type.Name == "long" || type.Name == "Long" || type.Name == "Int64")
				{
					AddValue((string) it.Key, (long) it.Value);
				}
				else if (type.Name == "sbyte" || type.Name == "SByte")
				{
					AddValue((string) it.Key, (sbyte) it.Value);
				}
				else if (type.Name == "short" || type.Name == "Short" || type.Name == "Int16")
				{
					AddValue((string) it.Key, (short) it.Value);
				}
				else if (type.Name == "uint" || type.Name == "UInt32")
				{
					AddValue((string) it.Key, (uint) it.Value);
				}
				else if (type.Name == "ulong" || type.Name == "UInt64")
				{
					AddValue((string) it.Key, (ulong) it.Value);
				}
				else if (type.Name == "ushort" || type.Name == "UInt16")
				{
					AddValue((string) it.Key, (ushort) it.Value);
				}
				else if (type.Name == "string" || type.Name == "String")
				{
					AddValue((string) it.Key, (string) it.Value);
				}
			}
			// Closing the container only after all entries have been written is what makes them
			// its children, and that nesting is what Deserialize's recursion depends on.
			m_writer.WriteEndElement();
		}
		#endregion

		#region XML Deserialization
		/// <summary>
		/// Reads nodes after the current element until its end tag and stores each typed entry in
		/// values under its element name.
		/// </summary>
		private void Deserialize(Hashtable values)
		{
			if (null == m_reader)
			{
                return;
            }
			// Moves the reader back from any attribute it is on, so that Name is the element's
			// name and the stop tag is taken from it.
			m_reader.MoveToElement(); // Moves the reader back to the current element
			string parentElementName = m_reader.Name;
			while (m_reader.Read())
			{
				if (m_reader.NodeType == XmlNodeType.EndElement)	// Detect closing tags
				{
					// End tags with other names, such as those of nested containers that have
					// already been read, are passed over. Only the starting element's own end tag
					// stops the loop.
					if (m_reader.Name == parentElementName)	// Check if end tags matches the start tags
					{
						return;
					}
				}
				else	// Process other nodes
				{
					// Any node that is not an end tag is treated as a candidate entry; one whose
					// value_type matches no tag adds nothing.
					string keyElementName = m_reader.Name;
					//Read Type
					m_reader.MoveToAttribute("value_type");
					string keyType = m_reader.Value;

					// Every type AddValue writes is read back; elements of any other type are
					// skipped on reading.
					if ( 0 == string.Compare(keyType, "bool", true) )
					{
						// Type tags are compared case-insensitively, so "Bool" and "bool" select
						// the same branch.
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToBoolean(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "string", true) )
					{
						m_reader.MoveToAttribute("value");
						// A string is stored exactly as the attribute text, with no conversion.
						values[keyElementName] = m_reader.Value;
					}
					else if ( 0 == string.Compare(keyType, "int", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToInt32(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "long", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToInt64(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "ushort", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToUInt16(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "byte", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToByte(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "char", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToChar(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "DateTime", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToDateTime(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "decimal", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToDecimal(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "double", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToDouble(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "float", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToSingle(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "sbyte", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToSByte(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "short", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToInt16(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "uint", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToUInt32(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "ulong", true) )
					{
						m_reader.MoveToAttribute("value");
						values[keyElementName] = Convert.ToUInt64(m_reader.Value);
					}
					else if ( 0 == string.Compare(keyType, "hashtable", true) )
					{
						// Entries inside the nested element are collected into a new table and
						// stored under the element's own name.
						Hashtable values_aux = new Hashtable();
						// Returns from the value_type attribute to the element, so that
						// IsEmptyElement describes the element. An empty <x
						// value_type="hashtable"/> has no end tag, so recursing into it would read
						// on into its siblings.
						m_reader.MoveToElement();
						if (!m_reader.IsEmptyElement)
						{
							// The recursive call takes this element's name as its stop tag, so it
							// returns at </x> and the outer loop continues with the next sibling.
							Deserialize(values_aux);
						}
						m_values[keyElementName] = values_aux;
					}
				}
			}
		}
		#endregion
    }
}
