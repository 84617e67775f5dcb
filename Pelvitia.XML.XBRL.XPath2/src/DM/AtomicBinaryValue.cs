/*
 * Holds decoded binary content as a signed byte array under a primitive type serial of 17 or 16,
 * which toSConst pairs with BINARY_BASE64 and BINARY_HEX. Every constructor maps the serial back
 * to m_binaryType and throws for any other serial, so the two always agree. The string form
 * re-encodes the bytes in the matching notation. Equality and hashing look only at the bytes.
 */
using SimpleTypeValidator = Pelvitia.XML.XBRL.Xsc.SimpleTypeValidator;
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	 public class AtomicBinaryValue:AtomicValue
	{
		public virtual int BinaryType
		{
			get
			{
				return m_binaryType;
			}
			
		}
		override public string StringValue
		{
			get
			{
				switch (m_xpathPrimTypeId)
				{
					
					case 17: 
					{
						return Pelvitia.XML.XBRL.Xsc.SimpleTypeValidator.encodeBinaryByBase64(m_value);
					}
					
					case 16: 
					{
						return Pelvitia.XML.XBRL.Xsc.SimpleTypeValidator.encodeBinaryByHexBin(m_value);
					}
					
					default: 
					{
						return null;
						
					}
					
				}
			}
			
		}
		internal override object ValidatableObject
		{
			get
			{
				return m_value;
			}
			
		}
		override public object Value
		{
			get
			{
				return m_value;
			}
			
		}
		
		public const short BINARY_BASE64 = 1;
		public const short BINARY_HEX = 2;
		
		
		/// <summary>
		/// Turns the public short constants into the primitive serials used to find the vanilla
		/// type. Because it runs inside the constructor-chain arguments, any other value throws
		/// before a base constructor runs.
		/// </summary>
		private static int toSConst(short binaryType)
		{
			
			switch (binaryType)
			{
				
				case BINARY_BASE64: 
				{
					return 17;
				}
				
				case BINARY_HEX: 
				{
					return 16;
				}
				
				default: 
				{
					throw new XPathRuntimeException("binaryType " + binaryType + " is bogus.");
				}
				
			}
		}
		
		
		
		public AtomicBinaryValue(Xsc.SchemaCorpus corpus, int stype, sbyte[] val):base(corpus, stype, val)
		{
			
			
			switch (m_xpathPrimTypeId)
			{
				
				case 17: 
				{
					m_binaryType = BINARY_BASE64;
					break;
				}
				
				case 16: 
				{
					m_binaryType = BINARY_HEX;
					break;
				}
				
				default: 
				{
					throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a binary type.");
				}
				
			}
			
			this.m_value = val;
		}
		
		public AtomicBinaryValue(short binaryType, sbyte[] val):this(m_vanillaCorpus, 
			m_vanillaCorpus.getTypeOfSchema(AtomicValue.m_vanillaSchema, toSConst(binaryType)), val)
		{
		}
		
		/// <summary>
		/// Used by _makeGeneralized. It calls the two-argument base constructor, so the bytes are
		/// not validated again.
		/// </summary>
		internal AtomicBinaryValue(sbyte[] val, Xsc.SchemaCorpus corpus, int stype):
			base(corpus, stype)
		{
			
			switch (m_xpathPrimTypeId)
			{
				
				case 17: 
				{
					m_binaryType = BINARY_BASE64;
					break;
				}
				
				case 16: 
				{
					m_binaryType = BINARY_HEX;
					break;
				}
				
				default: 
				{
					throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a binary type.");
				}
				
			}
			
			this.m_value = val;
		}
		
		
		protected internal override AtomicValue _makeGeneralized(Xsc.SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicBinaryValue(m_value, corpus, ancestorType);
		}
		/// <summary>
		/// Bytes are compared one by one and the binary type is ignored, so a base64 value and a
		/// hex value with the same content are equal. Arrays of different length, or an object that
		/// is not an AtomicBinaryValue, give false.
		/// </summary>
		public  override bool Equals(object obj)
		{
			
			// ref.Temporary( http://www.oasis-open.org/cover/schemaDatatypes.html )
            
            if (obj is AtomicBinaryValue)
            {
                AtomicBinaryValue other = (AtomicBinaryValue)obj;
                int l;
                if ((l = m_value.Length) == other.m_value.Length)
                {
                    for (int i = 0; i < l; i++)
                        if (m_value[i] != other.m_value[i])
                            return false;
				return true;
                }
                
            }
            return false;
			
		}
		/// <summary>
		/// The hash is computed from the byte contents, so equal values give equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			int h = 17;
			foreach (sbyte b in m_value)
				h = unchecked(h * 31 + b);
			return h;
		}
		
		protected internal readonly int m_binaryType;
		/// <summary>
		/// The array is stored and handed out by Value without copying, so every holder shares it.
		/// </summary>
		private readonly sbyte[] m_value;
	}
}
