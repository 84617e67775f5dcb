/*
 * Stores schema data as parallel growable arrays: a node pool, an interned name table, one value
 * pool per primitive kind, and a variant table that pairs a type code with an inline value or an
 * index into one of those pools. Each add method writes at the end of its pool, bumps the matching
 * m_n_ counter and returns the slot index, or -1 when the input is null. Full pools grow by a
 * fixed increment, except the node pool, which doubles. reset must run before any add call,
 * because it allocates every array and reserves slot 0 of the name and string pools. IntBuffer is
 * a separate growable int list with append, delete and search.
 */
using System;

namespace Pelvitia.XML.XBRL.Xsc
{
	[Serializable]
	public abstract class SchemaStruct
	{
		/// <summary>
		/// Growable int list: m_buf is the capacity and m_length the count in use, and only indices
		/// below m_length are valid.
		/// </summary>
		protected internal class IntBuffer {
			private  int[]  m_buf;
			private  int    m_length;

			public IntBuffer() : this(1024)
			{
			}

			public IntBuffer(int initSize)
			{
				this.m_buf = new int[initSize];
				this.m_length = 0;
			}

			public int length(){
				return this.m_length;
			}

			/// <summary>
			/// A null argument is ignored. Capacity grows in steps of 1024 until both contents fit;
			/// for example, 1000 used of 1024 plus 100 more gives capacity 2048.
			/// </summary>
			internal void append(IntBuffer intBuffer){
				int		xBufferSize;
				int		i;

				if( intBuffer != null){
					while( this.m_length + intBuffer.m_length > this.m_buf.Length){
						xBufferSize = this.m_buf.Length + 1024;
						int[]  xBuffer = new int[xBufferSize];
						Array.Copy( this.m_buf, 0, xBuffer, 0, m_length);
						this.m_buf = xBuffer;
					}
					for( i=0; i < intBuffer.m_length; i++){
						this.m_buf[ m_length + i] = intBuffer.m_buf[i];
					}
					this.m_length += intBuffer.m_length;
                }
			}

			internal IntBuffer append(int intVal){
                int     xBufferSize;

				// Grows by 1024 only when full, so an IntBuffer(0) becomes 1024 on its first
				// append. It returns this so appends can be chained.
				if( this.m_length == this.m_buf.Length){
					xBufferSize = this.m_buf.Length + 1024;
					int[]  xBuffer = new int[xBufferSize];
					Array.Copy( this.m_buf, 0, xBuffer, 0, m_length);
					this.m_buf = xBuffer;
				}
				this.m_buf[ this.m_length] = intVal;
				this.m_length++;
				return this;
			}
			/// <summary>
			/// Keeps the current capacity but zeroes every slot, not only the used ones.
			/// </summary>
			public void clear(){
				this.m_length = 0;
                for( int i=0; i < this.m_buf.Length; i++){
                    this.m_buf[i] = 0;
                }
			}
			/// <summary>
			/// Only the upper bound is checked here; a negative index fails on the array access
			/// itself.
			/// </summary>
			public int intAt( int index){
				if( index >= this.m_length){
					throw new System.IndexOutOfRangeException("Position " + index
													+" is equal or larger than "
													+this.m_length + ".");
				}
				return( this.m_buf[index]);
            }
            /// <summary>
            /// Removes the half-open range [st, limit), clamping limit to the length, by shifting
            /// the tail down. For example, {a,b,c,d,e}.delete(1,3) copies d and e to positions 1
            /// and 2 and leaves length 3 with {a,d,e}. Old values past the new length stay in the
            /// buffer.
            /// </summary>
            internal void delete( int st, int limit){
                int		xPos;
                int     i;

				if( st >= this.m_length){
					throw new System.IndexOutOfRangeException("Position " + st
													+" is equal or larger than "
													+this.m_length + ".");
				}
				if ( limit > this.m_length) {limit =this.m_length;}
				
				xPos = st;
                
                for( i=limit; i < this.m_length; i++){
                    this.m_buf[xPos] = this.m_buf[i];
                    xPos++;
                }
                this.m_length -= (limit-st);
            }
            /// <summary>
            /// Linear scan that returns the first matching position, or -1 when the value is
            /// absent.
            /// </summary>
            public int indexOf( int intVal){
                for( int i=0; i < this.m_length; i++){
                    if( this.m_buf[i] == intVal){
                        return i;
                    }
                }
                return -1;
            }
        }

		private const int SCHEMAS_INITIAL = 256;
		private const int SCHEMAS_INCREMENT = 256;
		private const int NODES_INITIAL = 1024;
		private const int NAMES_INITIAL = 1024;
		private const int NAMES_INCREMENT = 1024;
		private const int VALUES_INITIAL = 1024;
		private const int VALUES_INCREMENT = 1024;
		// [ EXTENSION ]
		private const string XMLSCHEMA_INSTANCE_ALTURI =
						"urn:com.pelvitia.xml.xsc.XMLSchema-instance";

		/// <summary>
		/// The arrays below are value pools. The m_n_ field of the same name counts the used slots,
		/// and pool indices are what the node and variant arrays store.
		/// </summary>
		protected int[]		m_schemas;
		protected int[]		m_nodes;
		protected string[]	m_names;
		protected string[]	m_strings;
		protected int[]		m_ints;
		protected float[]	m_floats;
		protected double[]	m_doubles;
		protected decimal[]	m_decimals;
		protected long[]	m_longs;
		protected Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[]	m_datetimes;
		protected Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[]	m_durations;
		protected sbyte[][]	m_binaries;
		protected int[]		m_qnames;
		/// <summary>
		/// m_variantTypes and m_variants are parallel: the type code at slot i tells whether
		/// m_variants[i] is an inline value or an index into one of the typed pools.
		/// </summary>
		protected int[]		m_variantTypes;
		protected int[]		m_variants;

		protected int		m_n_schemas;
		protected int		m_n_nodes;
		protected int		m_n_names;
		protected int		m_n_strings;
		protected int		m_n_ints;
		protected int		m_n_floats;
		protected int		m_n_doubles;
		protected int		m_n_decimals;
		protected int		m_n_longs;
		protected int		m_n_datetimes;
		protected int		m_n_durations;
		protected int		m_n_binaries;
		protected int		m_n_qnames;
		protected int		m_n_variants;

		/// <summary>
		/// These counters are only zeroed by reset in this class.
		/// </summary>
		protected int		m_n_elems;
		protected int		m_n_attrs;
		protected int		m_n_types;
		protected int		m_n_groups;

		// memory mgmt
		/**
		 * Constructor
		 */
		protected SchemaStruct(){ ; }

		/// <summary>
		/// The previous arrays are dropped, not reused, so every index handed out before a reset
		/// becomes meaningless. m_strings is sized with the names constant, which has the same
		/// value as the values constant.
		/// </summary>
		protected virtual void reset(){
			clear();
			m_schemas = new int[SCHEMAS_INITIAL];
			m_nodes = new int[NODES_INITIAL];
			m_names = new string[NAMES_INITIAL];
			m_strings = new string[NAMES_INITIAL];
			m_ints = new int[VALUES_INITIAL];
			m_floats = new float[VALUES_INITIAL];
			m_doubles = new double[VALUES_INITIAL];
			m_decimals = new decimal[VALUES_INITIAL];
			m_longs = new long[VALUES_INITIAL];
			m_datetimes = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[VALUES_INITIAL];
			m_durations = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[VALUES_INITIAL];
			m_binaries = new sbyte[VALUES_INITIAL][];
			m_qnames = new int[VALUES_INITIAL];
			m_variantTypes = new int[VALUES_INITIAL];
			m_variants = new int[VALUES_INITIAL];

			m_n_schemas = 0;
			m_n_nodes = 0;
			m_n_names = 0;
			m_n_strings = 0;
			m_n_ints = 0;
			m_n_floats = 0;
			m_n_doubles = 0;
			m_n_decimals = 0;
			m_n_longs = 0;
			m_n_datetimes = 0;
			m_n_durations = 0;
			m_n_binaries = 0;
			m_n_qnames = 0;
			m_n_variants = 0;

			m_n_elems = 0;
			m_n_attrs = 0;
			m_n_types = 0;
			m_n_groups = 0;

            // element 0 is reserved
            m_names[m_n_names++] = null;
            m_strings[m_n_strings++] = "";
		}
		/// <summary>
		/// After this call, every add method that touches a nulled array throws until reset runs
		/// again. m_schemas is left in place.
		/// </summary>
		protected virtual void clear(){
			m_nodes = null;
			m_names = null;
			m_strings = null;
			m_ints = null;
			m_floats = null;
			m_doubles = null;
			m_decimals = null;
			m_longs = null;
			m_datetimes = null;
			m_durations = null;
			m_binaries = null;
			m_qnames = null;
			m_variantTypes = null;
			m_variants = null;
		}
  
		/// <summary>
		/// Grows by 256 until size more entries fit; for example, length 256 with 250 used and size
		/// 10 grows to 512.
		/// </summary>
		protected void ensureSchemas( int size){
			while (m_n_schemas + size > m_schemas.Length) {
				int[]  xDoubledArray = new int [m_schemas.Length + SCHEMAS_INCREMENT];
				Array.Copy (m_schemas, 0, xDoubledArray, 0, m_schemas.Length);
				m_schemas = xDoubledArray;
			}
		}
		/// <summary>
		/// Doubles instead of adding a fixed step; for example, 1000 used of 1024 plus 100 needed
		/// gives 2048.
		/// </summary>
		protected void ensureNodes( int size) { // model 
			while (m_n_nodes + size > m_nodes.Length) {
				int[]  xDoubledArray = new int [m_nodes.Length *2];
				Array.Copy (m_nodes, 0, xDoubledArray, 0, m_nodes.Length);
				m_nodes = xDoubledArray;
			}
		}
		/// <summary>
		/// Reserves a block of size payload slots behind a two-slot header (tag, total length) and
		/// returns the index of the first payload slot. For example, m_n_nodes 10 and size 3 give
		/// total 5, a header at 10 and 11, a return of 12, and m_n_nodes 15.
		/// </summary>
		protected int allocOpaque( int size) { // model 
			int total = size + 2; // ( type, N, elements)
			ensureNodes(total);
			int result = m_n_nodes;
			m_nodes[result]     = 9;		// tag
			m_nodes[result + 1] = total;
			m_n_nodes += total;
			return result+2;
		}

        protected void ensureVariants(){
			ensureVariants(1);
        }
		/// <summary>
		/// Only m_variants is measured, but both arrays grow together by the same step from equal
		/// starting sizes, so they keep the same length.
		/// </summary>
		protected void ensureVariants( int size){
			while( m_n_variants + size > m_variants.Length){
				int[]  xDoubledTypeArray = new int[m_variantTypes.Length + VALUES_INITIAL];
                int[]  xDoubledValueArray= new int [m_variants.Length + VALUES_INITIAL];
				Array.Copy( m_variantTypes, 0, xDoubledTypeArray, 0,
						m_variantTypes.Length);
				Array.Copy( m_variants, 0, xDoubledValueArray, 0,
                        m_variants.Length);
				m_variantTypes = xDoubledTypeArray;
                m_variants = xDoubledValueArray;
            }
        }
		/// <summary>
		/// Returns a stable index per distinct name, and 0 for null. Names are interned first, so
		/// the alternate-URI test and the table lookup can both use reference equality.
		/// </summary>
		protected int internName(string name) {
			int N;
			int result = 0;
            if( name != null){
				if((object)(name = String.Intern(name)) == (object)XMLSCHEMA_INSTANCE_ALTURI) { // [ EXTENSION ]
					name = "http://www.w3.org/2001/XMLSchema-instance";
				}
				// Linear scan. A match works by reference because every stored name came through
				// String.Intern, and slot 0 holds null, which no non-null name matches.
				for (N = 0; N < m_n_names; N++)
					  if (Object.ReferenceEquals(m_names[N], name)) {
						 return N;
					  }
				if (m_n_names >= m_names.Length) {
					  string[]  xDoubledArray = new string[m_names.Length + NAMES_INCREMENT];
					  Array.Copy (m_names, 0, xDoubledArray, 0, m_names.Length);
					  m_names = xDoubledArray;
				}
				m_names[m_n_names] = name;
				result = m_n_names++;
            }
            return result;
        }

		// Atomic constant 
		protected int addStringValue(string val, bool shareEmpty){
			int xPos = -1;

			if( val != null){
				if( shareEmpty && val.Length == 0){
                    return 0;   // Empty value holder
                }
                if( m_n_strings >= m_strings.Length){
                    string[]  xDoubledArray = new string[m_strings.Length + VALUES_INCREMENT];
                    Array.Copy( m_strings, 0, xDoubledArray, 0,
                        m_strings.Length);
					m_strings = xDoubledArray;
				}
                m_strings[m_n_strings] = val;
                xPos = m_n_strings;
                m_n_strings++;
            }
			return( xPos);
        }
		/// <summary>
		/// This append pattern repeats for int, float, double, decimal and long: grow by
		/// VALUES_INCREMENT when full, store, and return the old count. These never return -1.
		/// </summary>
		protected int addIntValue(int val){
            int     xPos = -1;

            if( m_n_ints >= m_ints.Length){
				int[]  xDoubledArray = new int[m_ints.Length + VALUES_INCREMENT];
				Array.Copy( m_ints, 0, xDoubledArray, 0,
						m_ints.Length);
				m_ints = xDoubledArray;
			}
			m_ints[m_n_ints] = val;
			xPos = m_n_ints;
			m_n_ints++;
			return( xPos);
        }
		protected int addFloatValue(float val){
            int     xPos = -1;

            if( m_n_floats >= m_floats.Length){
				float[]  xDoubledArray = new float [m_floats.Length + VALUES_INCREMENT];
				Array.Copy( m_floats, 0, xDoubledArray, 0,
						m_floats.Length);
				m_floats = xDoubledArray;
			}
			m_floats[m_n_floats] = val;
			xPos = m_n_floats;
			m_n_floats++;
			return( xPos);
        }
		protected int addDoubleValue(double val){
            int     xPos = -1;

            if( m_n_doubles >= m_doubles.Length){
				double[]  xDoubledArray = new double[m_doubles.Length + VALUES_INCREMENT];
				Array.Copy( m_doubles, 0, xDoubledArray, 0,
						m_doubles.Length);
				m_doubles = xDoubledArray;
			}
			m_doubles[m_n_doubles] = val;
			xPos = m_n_doubles;
			m_n_doubles++;
			return( xPos);
        }
		protected int addDecimalValue(decimal val){
            int     xPos = -1;

            if( m_n_decimals >= m_decimals.Length){
				decimal[]  xDoubledArray = new decimal[m_decimals.Length + VALUES_INCREMENT];
				Array.Copy( m_decimals, 0, xDoubledArray, 0,
						m_decimals.Length);
				m_decimals = xDoubledArray;
			}
			m_decimals[m_n_decimals] = val;
			xPos = m_n_decimals;
			m_n_decimals++;
			return( xPos);
        }
		protected int addLongValue(long val){
            int     xPos = -1;

            if( m_n_longs >= m_longs.Length){
				long[]  xDoubledArray = new long [m_longs.Length + VALUES_INCREMENT];
				Array.Copy( m_longs, 0, xDoubledArray, 0,
						m_longs.Length);
				m_longs = xDoubledArray;
			}
			m_longs[m_n_longs] = val;
			xPos = m_n_longs;
			m_n_longs++;
			return( xPos);
        }
		protected int addDateTimeValue(Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime val){
            int     xPos = -1;

            // The cast to object makes this a reference null test, whatever equality operator the
            // type defines.
            if( (object)val != null){
                if( m_n_datetimes >= m_datetimes.Length){
                    Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[]  xDoubledArray = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime[m_datetimes.Length + VALUES_INCREMENT];
                    Array.Copy( m_datetimes, 0, xDoubledArray, 0,
                        m_datetimes.Length);
                    m_datetimes = xDoubledArray;
                }
                m_datetimes[m_n_datetimes] = val;
                xPos = m_n_datetimes;
                m_n_datetimes++;
            }
			return( xPos);
        }
		protected int addDurationValue(Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration val){
            int     xPos = -1;

            if( (object)val != null){
                if( m_n_durations >= m_durations.Length){
                    Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[]  xDoubledArray = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration[m_durations.Length + VALUES_INCREMENT];
                    Array.Copy( m_durations, 0, xDoubledArray, 0,
                        m_durations.Length);
                    m_durations = xDoubledArray;
                }
                m_durations[m_n_durations] = val;
                xPos = m_n_durations;
                m_n_durations++;
            }
			return( xPos);
        }
		protected int addBinaryValue(sbyte[] val){
            int     xPos = -1;

            if( val != null){
                if( m_n_binaries >= m_binaries.Length){
                    sbyte[][]  xDoubledArray = new sbyte[m_binaries.Length + VALUES_INCREMENT][];
                    Array.Copy( m_binaries, 0, xDoubledArray, 0,
                        m_binaries.Length);
                    m_binaries = xDoubledArray;
                }
                m_binaries[m_n_binaries] = val;
                xPos = m_n_binaries;
                m_n_binaries++;
            }
			return( xPos);
        }
		/// <summary>
		/// Each QName takes two consecutive int slots, the interned URI index and then the interned
		/// local-name index. The returned index points at the URI slot, and a null uri is stored as
		/// name index 0.
		/// </summary>
		protected int addQNameValue(string uri, string name){
        	int     xPos = -1;

		    if( name != null){
			    // Grows when fewer than two slots are free; with length 1024 and 1022 used, 1022
			    // >= 1023 is false and the pair fits exactly in 1022 and 1023.
			    if( m_n_qnames >= m_qnames.Length -1){
				    int[]  xDoubledArray = new int [m_qnames.Length + VALUES_INCREMENT];
				    Array.Copy( m_qnames, 0, xDoubledArray, 0,
						    m_qnames.Length);
				    m_qnames = xDoubledArray;
                }
                m_qnames[m_n_qnames] = internName(uri);
			    m_qnames[m_n_qnames +1] = internName(name);
			    xPos = m_n_qnames;
			    m_n_qnames += 2;
            }
    		return( xPos);
        }

        /// <summary>
        /// Type code 0 stores the name-table index directly in the variant slot.
        /// </summary>
        protected int addVariantName(string name){
            int     xPos = -1;

            if( name != null){
                ensureVariants();
                m_variantTypes[m_n_variants] = 0;
                m_variants[m_n_variants] = internName(name);
                xPos = m_n_variants;
                m_n_variants++;
            }
			return( xPos);
        }
        protected int addVariantStringValue(string val){
            int     xPos = -1;

            if( val != null){
                ensureVariants();
                m_variantTypes[m_n_variants] = 1;
                // shareEmpty is false, so an empty string still gets its own string slot and never
                // the reserved slot 0.
                m_variants[m_n_variants] = addStringValue(val, false);
                xPos = m_n_variants;
                m_n_variants++;
            }
			return( xPos);
        }
        protected int addVariantBooleanValue(bool val){
            ensureVariants();
            // Booleans take no pool slot: the variant stores 1 for true and 0 for false inline.
            m_variantTypes[m_n_variants] = 11;
            m_variants[m_n_variants] = (val==true ? 1 : 0);
            return m_n_variants++;
        }

        protected int addVariantFloatValue(float val){
            int     xPos = -1;

            // The float, double, decimal, int and long variants take no null check; each adds one
            // pool entry and one variant slot and stores the pool index.
            ensureVariants();
            m_variantTypes[m_n_variants] = 2;
            m_variants[m_n_variants] = addFloatValue(val);
            xPos = m_n_variants;
            m_n_variants++;
			return( xPos);
        }
        protected int addVariantDoubleValue(double val){
            int     xPos = -1;

            ensureVariants();
            m_variantTypes[m_n_variants] = 3;
            m_variants[m_n_variants] = addDoubleValue(val);
            xPos = m_n_variants;
            m_n_variants++;
			return( xPos);
        }
        protected int addVariantDecimalValue(decimal val){
            int     xPos = -1;

            ensureVariants();
            m_variantTypes[m_n_variants] = 4;
            m_variants[m_n_variants] = addDecimalValue(val);
            xPos = m_n_variants;
            m_n_variants++;
			return( xPos);
        }
        protected int addVariantIntValue(int val){
            int     xPos = -1;

            ensureVariants();
            m_variantTypes[m_n_variants] = 5;
            m_variants[m_n_variants] = addIntValue(val);
            xPos = m_n_variants;
            m_n_variants++;
			return( xPos);
        }
        protected int addVariantLongValue(long val){
            int     xPos = -1;

            ensureVariants();
            m_variantTypes[m_n_variants] = 6;
            m_variants[m_n_variants] = addLongValue(val);
            xPos = m_n_variants;
            m_n_variants++;
			return( xPos);
        }
        protected int addVariantDateTimeValue(Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime val){
            int     xPos = -1;

            // A null date-time returns -1 and uses neither a variant slot nor a pool slot. The
            // duration, binary and QName variants below follow the same rule.
            if( (object)val != null){
                ensureVariants();
                m_variantTypes[m_n_variants] = 7;
                m_variants[m_n_variants] = addDateTimeValue(val);
                xPos = m_n_variants;
                m_n_variants++;
            }
			return( xPos);
        }
        protected int addVariantDurationValue(Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration val){
            int     xPos = -1;

            if( (object)val != null){
                ensureVariants();
                m_variantTypes[m_n_variants] = 8;
                m_variants[m_n_variants] = addDurationValue(val);
                xPos = m_n_variants;
                m_n_variants++;
            }
			return( xPos);
        }
        protected int addVariantBinaryValue(sbyte[] val){
            int     xPos = -1;

            if( val != null){
                ensureVariants();
                m_variantTypes[m_n_variants] = 9;
                m_variants[m_n_variants] = addBinaryValue(val);
                xPos = m_n_variants;
                m_n_variants++;
            }
			return( xPos);
        }
        protected int addVariantQNameValue(string uri, string name){
            int     xPos = -1;

            if( name != null){
                ensureVariants();
                m_variantTypes [m_n_variants] = 10;
                // The stored value is the index of the QName pair's first slot, so a reader takes
                // two entries from m_qnames starting there.
                m_variants[m_n_variants] = addQNameValue(uri, name);
                xPos = m_n_variants;
                m_n_variants++;
            }
			return( xPos);
        }
        
        // native free
        protected int addVariantNativeType( int nativeType)
        {
            int     xPos = -1;

            ensureVariants();
            // Like the boolean variant, type code 12 keeps its value inline rather than as a pool
            // index.
            m_variantTypes[m_n_variants] = 12;
            m_variants[m_n_variants] = nativeType;
            xPos = m_n_variants;
            m_n_variants++;
			return( xPos);
        }
	}
}
