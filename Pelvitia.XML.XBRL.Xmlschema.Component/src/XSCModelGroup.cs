/*
 * Holds one model group of a schema: a compositor code (1 all, 2 choice, 3 sequence, sequence by
 * default) and its child particles. While the schema is built, particles gather in a growable list
 * through addParticle or setParticles. changeToArray then moves them into a fixed array, sets the
 * flag and does the same down each particle. From then on getParticles reads only the array, so
 * all particles must be added before conversion.
 */
using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>このクラスはスキーマコンポーネントの値を保持するためのクラスです。
	/// 次のスキーマコンポーネントを保持します。<br>
	/// ・ModelGroup
	/// 
	/// </summary>
	public class XSCModelGroup:XSCAbstractSchemaComponent
	{
		private void  InitBlock()
		{
			// Each group starts as a sequence until setCompositor changes it, and the list starts
			// with room for 10 particles.
			m_compositor = SEQUENCE;
			m_particlesVec = new System.Collections.ArrayList(10);
		}
		
		/// <summary> 配列化のフラグを返す。</summary>
		virtual internal bool ChangeToArray
		{
			get
			{
				return m_changeFlag;
			}
			
		}
		
		public const int ALL = 1;
		public const int CHOICE = 2;
		public const int SEQUENCE = 3;
		public const int COMPOSITOR_ALL = ALL;
		public const int COMPOSITOR_CHOICE = CHOICE;
		public const int COMPOSITOR_SEQUENCE = SEQUENCE;
		private XSCSchema m_root;
		private XMLSchemaComponent m_parent;
		private bool m_changeFlag;
		private int m_compositor;
		private System.Collections.ArrayList m_particlesVec;
		private XSCParticle[] m_particles;
		private XSCAnnotation m_annotation;
		
		internal System.Collections.ArrayList ParticlesVector
		{
			get
			{
				return m_particlesVec;
			}
			
		}
		internal XMLSchemaComponent Parent
		{
			get
			{
				return m_parent;
			}
			
			set
			{
				m_parent = value;
			}
			
		}
		
		/// <summary> 名前空間リストを引数に持つコンストラクタ</summary>
		internal XSCModelGroup(NamespaceNameList namespaceNames):this(null, null, namespaceNames)
		{
		}
		
		/// <summary> Schemaインスタンスと親コンポーネントを引数に持つコンストラクタ</summary>
		/// <param name="root"> Schemaインスタンス
		/// 
		/// </param>
		internal XSCModelGroup(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			InitBlock();
			m_root = root;
			m_parent = parent;
		}
		
		/// <summary> Compositorプロパティを設定する。</summary>
		internal  void  setCompositor(int compositor)
		{
			// There is no range check, so any int is kept, not only 1, 2 or 3.
			m_compositor = compositor;
		}
		
		/// <summary> Compositorプロパティを返す。</summary>
		public int getCompositor()
		{
			return m_compositor;
		}
		
		/// <summary> Particleプロパティを設定する。</summary>
		internal  void  setParticles(XSCParticle[] particles)
		{
			// The list is cleared and refilled, not extended, and a null array throws here. Unlike
			// addParticle, this does not set each particle's Parent.
			int length = particles.Length;
			m_particlesVec.Clear();
			for (int i = 0; i < length; i++)
			{
				m_particlesVec.Add(particles[i]);
			}
		}
		
		internal  void  addParticle(XSCParticle particle)
		{
			m_particlesVec.Add(particle);
			// The back link lets the particle reach its group.
			particle.Parent = this;
		}
		
		/// <summary> Particleプロパティを返す。</summary>
		public XSCParticle[] getParticles()
		{
			// Before conversion, each call builds a new array copy, so 3 listed particles give a
			// fresh 3-element array and an empty list gives null. After conversion the stored
			// array is returned as is, and it stays null if the list was empty at that moment.
			if (m_changeFlag)
			{
				return m_particles;
			}
			else
				if (m_particlesVec.Count != 0)
				{
					XSCParticle[] array = new XSCParticle[m_particlesVec.Count];
					for (int i = 0; i < m_particlesVec.Count; i++)
					{
						array[i] = (XSCParticle) m_particlesVec[i];
					}
					return array;
				}
				else 
				{
					return null;
				}
		}
		
		/// <summary> Annotationプロパティを設定する。</summary>
		internal  void  setAnnotation(XSCAnnotation annotation)
		{
			m_annotation = annotation;
		}
		
		/// <summary> Annotationプロパティを返す。</summary>
		public XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}
		
		internal  void  changeToArray()
		{
			// The flag is set before the loop, so a second call, or a call that reaches this group
			// again through its particles, returns at once.
			if (m_changeFlag)
			{
				return ;
			}
			else
			{
				m_changeFlag = true;
				
				int length;
				
				if (m_particlesVec.Count != 0)
				{
					length = m_particlesVec.Count;
					m_particles = new XSCParticle[length];
					m_particlesVec.CopyTo(m_particles);
					m_particlesVec.Clear();
					
					for (int i2 = 0; i2 < length; i2++)
						if (m_particles[i2] != null)
							m_particles[i2].changeToArray();
				}
			}
		}
		
		/// <summary>
		/// This does the same move from list to array, but it does not visit the particles or check
		/// the flag first. A repeat call finds the list empty and keeps the earlier array.
		/// </summary>
		internal void  changeToArrayMySelf()
		{
			int length;
			
			if (m_particlesVec.Count != 0)
			{
				length = m_particlesVec.Count;
				m_particles = new XSCParticle[length];
				m_particlesVec.CopyTo(m_particles);
				m_particlesVec.Clear();
			}
			
			m_changeFlag = true;
		}
		
		internal  void  Clone(XSCModelGroup modelGroup)
		{
			this.m_root = modelGroup.m_root;
			this.m_parent = modelGroup.m_parent;
			this.m_changeFlag = modelGroup.m_changeFlag;
			this.m_compositor = modelGroup.m_compositor;
			// ArrayList.Clone copies the list but not the particles, and the array below is shared
			// outright, so both groups point to the same particle objects.
			this.m_particlesVec = (System.Collections.ArrayList) modelGroup.m_particlesVec.Clone();
			this.m_particles = modelGroup.m_particles;
			this.m_annotation = modelGroup.m_annotation;
		}
	}
}
