/*
 * Holds, for one XBRL document, its system id, its schema location and five ordered lists of child
 * linkbase records: presentation, calculation, definition, label and reference. Every insert first
 * walks the new linkbase's own child lists depth first and rejects a cycle back to this document
 * or to any linkbase already on that path. It then requires that the linkbase was created by this
 * instance, and places it just before a reference entry or at the end, moving it if it is already
 * listed. createLinkbaseInformation and createXLinkDecl build children whose owner is this
 * instance, which is what the owner check demands.
 */
using System;
using System.Collections;

using com.pelvitia.xml.xbrl.datamodel.common;
using System.Text;
using com.pelvitia.xml.xbrl.processor.validator;


namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{
	/// <summary>
	/// LinkbaseInformationImpl derives from this base, so a linkbase carries the same five lists;
	/// this is what lets checkLoopOfLinkbases recurse into a linkbase's children.
	/// </summary>
	[Serializable]
	public abstract class DocumentInformationImpl : DocumentInformation
	{
		/// <summary>
		/// Each concrete subclass reports its own kind; LinkbaseInformationImpl returns
		/// DOCUMENT_TYPE_LINKBASE.
		/// </summary>
		public abstract XBRLDocumentType DocumentType {get;}

		// スキーマ文書に出現するときのアドレス
		private string sysId;

		// 指定されたリンクベースへのアドレスの出現順にリンクベースを保持する。
		private ArrayList presLBInfoList;
		/// <summary>
		/// The other four lists follow the same rule. Order is set only by the insert methods, and
		/// an entry never appears twice, because insert removes an existing entry before placing it
		/// again.
		/// </summary>
		private ArrayList calLBInfoList;
		private ArrayList defLBInfoList;
		private ArrayList labelLBInfoList;
		private ArrayList refLBInfoList;

		/// <summary>
		/// Not validated and not set by the constructor, so it stays null until assigned.
		/// </summary>
		private string schemaLocation;

		// メソッド
		public  DocumentInformationImpl()
		{
			// All five lists start empty, so every count is zero and any get call fails until
			// entries are inserted.
			this.presLBInfoList = new ArrayList();
			this.calLBInfoList = new ArrayList();
			this.defLBInfoList = new ArrayList();
			this.labelLBInfoList = new ArrayList();
			this.refLBInfoList = new ArrayList();
			this.sysId = null;
		}

		public virtual string SystemId
		{
			get 
			{
				return this.sysId; 				
			}
			set
			{
				int errorId = 101;
				// The value is stored only if this call, given error id 101, returns without
				// throwing; a failed check leaves the previous system id in place.
				XMLSchemaValidator.validateTypeDefinition(errorId, value, false);

				this.sysId = value;				
			}
		}

		public virtual string SchemaLocation 
		{
			get{return this.schemaLocation;}
			set{this.schemaLocation = value;}
		}

		// プレゼンテーションリンクベース関連メソッドの実装
		public virtual int PresentationLinkbaseInformationCount
		{
			get {return this.presLBInfoList.Count;}
		}

		public virtual LinkbaseInformation getPresentationLinkbaseInformation(int index)
		{
			// The index is zero-based in list order; an index outside 0..Count-1 makes the
			// ArrayList indexer throw ArgumentOutOfRangeException.
			return (LinkbaseInformation)this.presLBInfoList[index];
        }

        public virtual void addPresentationLinkbaseInformation(LinkbaseInformation lbInfo)
        {
            // A null reference makes insert append the linkbase at the end, or move an already
            // listed one to the end.
            insertPresentationLinkbaseInformation(lbInfo, null);
        }

        /// <summary>
        /// Example: with [A,B,C], inserting C before A removes C, finds A at index 0 and gives
        /// [C,A,B]; inserting D with a null reference gives [A,B,C,D]; inserting D before an
        /// unlisted E throws 16391 with E's system id.
        /// </summary>
        public virtual void insertPresentationLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef)
		{			
			//再帰構造を持つリンクベースが参照されていないかをチェックする
			//(lbInfoと同じものが現れた時点でエラー発生)
            ArrayList loopChecker = new ArrayList();
            // Seeding the path with this document means a linkbase whose descendants lead back to
            // this document counts as a loop, not only a linkbase that reaches itself.
            loopChecker.Add(this);
            // This runs before the owner check, so a cyclic structure is reported with 24584 even
            // when the linkbase belongs to another document.
            this.checkLoopOfLinkbases(lbInfo, loopChecker);
			
			//指定されたリンクベースの追加			
			//指定されたリンクベースの所有者が本インスタンスでない場合は、
			//データ不良エラー
			if (lbInfo.OwnerDocumentInformation != this)
			{
				// Only linkbases made by this instance's createLinkbaseInformation have this
				// instance as owner and pass.
				throw new XBRLDataException(12293, null, null);
			}
			
			//指定されたリンクベースが保持しているリンクベースがすでに登録されている場合は
			//位置を再設定する			
			if (this.presLBInfoList.Contains(lbInfo) &&
				(lbInfoRef == null || this.presLBInfoList.Contains(lbInfoRef)))
			{
				// Inserting a listed entry before itself leaves the list unchanged; without this
				// return it would be removed, and IndexOf would then give -1.
				if (lbInfo == lbInfoRef)
				{
					return;
				}
				// Removing first means the IndexOf below sees the reference's position after the
				// shift, so the entry lands directly before the reference.
				this.presLBInfoList.Remove(lbInfo);
			}															
								
			//指定されたreferencedLinkbaseInformationの存在チェック
            int index = lbInfoRef == null ?
                this.presLBInfoList.Count : this.presLBInfoList.IndexOf(lbInfoRef);

			// Reached only when a non-null reference is not listed. A listed lbInfo then stays
			// where it was, because the removal above happens only when the reference is listed.
			if (index < 0) 
			{
				string[] messageArgs={lbInfoRef.SystemId};

                throw new XBRLDataException(16391, messageArgs, null);
			}
			//指定された参照先リンクベースの直前にインサート
			this.presLBInfoList.Insert(index, lbInfo);
		}
		
		/// <summary>
		/// Returns false and changes nothing when the entry is absent. Otherwise it removes the
		/// single occurrence and shifts later entries forward, so indexes obtained earlier may now
		/// point at different entries.
		/// </summary>
		public virtual bool removePresentationLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			if (this.presLBInfoList.IndexOf(lbInfo) < 0)
			{
				return false;
			}
			else 
			{
				this.presLBInfoList.Remove(lbInfo);
				return true;
			}
		}
		
		public virtual bool containsPresentationLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			return this.presLBInfoList.Contains(lbInfo);			
		}

		///------------------------------
		// 計算リンクベース関連メソッドの実装
		public virtual int CalculationLinkbaseInformationCount
		{
			get{return this.calLBInfoList.Count;}			
		}

		public virtual LinkbaseInformation getCalculationLinkbaseInformation(int index)
		{
			return (LinkbaseInformation)this.calLBInfoList[index];
        }

		public virtual void addCalculationLinkbaseInformation(LinkbaseInformation lbInfo)
		{
            insertCalculationLinkbaseInformation(lbInfo, null);
		}


        /// <summary>
        /// Same steps, checks and error ids as insertPresentationLinkbaseInformation, applied to
        /// the calculation list.
        /// </summary>
        public virtual void insertCalculationLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef)
        {
            // 再帰構造を持つリンクベースが参照されていないかをチェックする
            // (lbInfoと同じものが現れた時点でエラー発生)
            ArrayList loopChecker = new ArrayList();
            loopChecker.Add(this);
            this.checkLoopOfLinkbases(lbInfo, loopChecker);
			
			//指定されたリンクベースの追加			
			//指定されたリンクベースの所有者が本インスタンスでない場合は、
			//データ不良エラー
			if (lbInfo.OwnerDocumentInformation != this)
			{
				throw new XBRLDataException(12293, null, null);
			}
			
			//指定されたリンクベースが保持しているリンクベースがすでに登録されている場合は
			//位置を再設定する
			if (this.calLBInfoList.Contains(lbInfo) &&
				(lbInfoRef == null || this.calLBInfoList.Contains(lbInfoRef)))
			{
				if (lbInfo == lbInfoRef)
				{
					return;
				}
				this.calLBInfoList.Remove(lbInfo);
			}															
								
			//指定されたreferencedLinkbaseInformationの存在チェック
            int index = lbInfoRef == null ?
                this.calLBInfoList.Count : this.calLBInfoList.IndexOf(lbInfoRef);

			if (index < 0) 
			{
				string[] messageArgs={lbInfoRef.SystemId};

                throw new XBRLDataException(16391, messageArgs, null);
			}
			//指定された参照先リンクベースの直前にインサート
			this.calLBInfoList.Insert(index, lbInfo);
		}

		/// <summary>
		/// Returns false when absent; otherwise removes the one occurrence, shifting later indexes
		/// down by one.
		/// </summary>
		public virtual bool removeCalculationLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			if (this.calLBInfoList.IndexOf(lbInfo) < 0)
			{
				return false;
			}
			else 
			{
				this.calLBInfoList.Remove(lbInfo);
				return true;
			}
		}
		
		public virtual bool containsCalculationLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			return this.calLBInfoList.Contains(lbInfo);			
		}
		
		///--------------------------------
		// 定義リンクベース関連メソッドの実装
		public virtual int DefinitionLinkbaseInformationCount
		{
			get{return this.defLBInfoList.Count;}			
		}

		public virtual LinkbaseInformation getDefinitionLinkbaseInformation(int index)
		{
			return (LinkbaseInformation)this.defLBInfoList[index];
        }

        public virtual void addDefinitionLinkbaseInformation(LinkbaseInformation lbInfo)
        {
            insertDefinitionLinkbaseInformation(lbInfo, null);
        }

		/// <summary>
		/// Same steps, checks and error ids as insertPresentationLinkbaseInformation, applied to
		/// the definition list.
		/// </summary>
		public virtual void insertDefinitionLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef)
		{			
			//再帰構造を持つリンクベースが参照されていないかをチェックする
			//(lbInfoと同じものが現れた時点でエラー発生)
            ArrayList loopChecker = new ArrayList();
            loopChecker.Add(this);
            this.checkLoopOfLinkbases(lbInfo, loopChecker);
			
			//指定されたリンクベースの追加			
			//指定されたリンクベースの所有者が本インスタンスでない場合は、
			//データ不良エラー
			if (lbInfo.OwnerDocumentInformation != this)
			{
				throw new XBRLDataException(12293, null, null);
			}
			
			//指定されたリンクベースが保持しているリンクベースがすでに登録されている場合は
			//位置を再設定する
			if (this.defLBInfoList.Contains(lbInfo) &&
				(lbInfoRef == null || this.defLBInfoList.Contains(lbInfoRef)))
			{
				if (lbInfo == lbInfoRef)
				{
					return;
				}
				this.defLBInfoList.Remove(lbInfo);
			}															
								
			//指定されたreferencedLinkbaseInformationの存在チェック
            int index = lbInfoRef == null ?
                this.defLBInfoList.Count : this.defLBInfoList.IndexOf(lbInfoRef);

			if (index < 0) 
			{
				string[] messageArgs={lbInfoRef.SystemId};

                throw new XBRLDataException(16391, messageArgs, null);
			}
			//指定された参照先リンクベースの直前にインサート
			this.defLBInfoList.Insert(index, lbInfo);
		}

		public virtual bool removeDefinitionLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			if (this.defLBInfoList.IndexOf(lbInfo) < 0)
			{
				return false;
			}
			else 
			{
				this.defLBInfoList.Remove(lbInfo);
				return true;
			}
		}
		
		public virtual bool containsDefinitionLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			return this.defLBInfoList.Contains(lbInfo);			
		}

		///------------------------------
		// ラベルリンクベース関連メソッドの実装
		public virtual int LabelLinkbaseInformationCount
		{
			get{return this.labelLBInfoList.Count;}			
		}

		public virtual LinkbaseInformation getLabelLinkbaseInformation(int index)
		{
			return  (LinkbaseInformation)this.labelLBInfoList[index];
        }

        public virtual void addLabelLinkbaseInformation(LinkbaseInformation lbInfo)
        {
            insertLabelLinkbaseInformation(lbInfo, null);
        }

        /// <summary>
        /// Same steps, checks and error ids as insertPresentationLinkbaseInformation, applied to
        /// the label list.
        /// </summary>
        public virtual void insertLabelLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef)
		{			
			//再帰構造を持つリンクベースが参照されていないかをチェックする
			//(lbInfoと同じものが現れた時点でエラー発生)
            ArrayList loopChecker = new ArrayList();
            loopChecker.Add(this);
            this.checkLoopOfLinkbases(lbInfo, loopChecker);
			
			//指定されたリンクベースの追加			
			//指定されたリンクベースの所有者が本インスタンスでない場合は、
			//データ不良エラー
			if (lbInfo.OwnerDocumentInformation != this)
			{
				throw new XBRLDataException(12293, null, null);
			}
			
			//指定されたリンクベースが保持しているリンクベースがすでに登録されている場合は
			//位置を再設定する
			if (this.labelLBInfoList.Contains(lbInfo) &&
				(lbInfoRef == null || this.labelLBInfoList.Contains(lbInfoRef)))
			{
				if (lbInfo == lbInfoRef)
				{
					return ;
				}
				this.labelLBInfoList.Remove(lbInfo);
			}															
								
			//指定されたreferencedLinkbaseInformationの存在チェック
            int index = lbInfoRef == null ?
                this.labelLBInfoList.Count : this.labelLBInfoList.IndexOf(lbInfoRef);

			if (index < 0) 
			{
				string[] messageArgs={lbInfoRef.SystemId};

                throw new XBRLDataException(16391, messageArgs, null);
			}
			//指定された参照先リンクベースの直前にインサート
			this.labelLBInfoList.Insert(index, lbInfo);
		}

		public virtual bool removeLabelLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			if (this.labelLBInfoList.IndexOf(lbInfo) < 0)
			{
				return false;
			}
			else 
			{
				this.labelLBInfoList.Remove(lbInfo);
				return true;
			}
		}
		
		public virtual bool containsLabelLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			return this.labelLBInfoList.Contains(lbInfo);			
		}

		///------------------------------
		// 参照リンクベース関連メソッドの実装
		public virtual int ReferenceLinkbaseInformationCount
		{
			get{return this.refLBInfoList.Count;}			
		}

		public virtual LinkbaseInformation getReferenceLinkbaseInformation(int index)
		{
			return (LinkbaseInformation)this.refLBInfoList[index];
        }

        public virtual void addReferenceLinkbaseInformation(LinkbaseInformation lbInfo)
        {
            insertReferenceLinkbaseInformation(lbInfo, null);
        }

        /// <summary>
        /// Same steps, checks and error ids as insertPresentationLinkbaseInformation, applied to
        /// the reference list.
        /// </summary>
        public virtual void insertReferenceLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef)
		{			
			//再帰構造を持つリンクベースが参照されていないかをチェックする
			//(lbInfoと同じものが現れた時点でエラー発生)
            ArrayList loopChecker = new ArrayList();
            loopChecker.Add(this);
            this.checkLoopOfLinkbases(lbInfo, loopChecker);
			
			//指定されたリンクベースの追加			
			//指定されたリンクベースの所有者が本インスタンスでない場合は、
			//データ不良エラー
			if (lbInfo.OwnerDocumentInformation != this)
			{
				throw new XBRLDataException(12293, null, null);
			}
			
			//指定されたリンクベースが保持しているリンクベースがすでに登録されている場合は
			//位置を再設定する
			if (this.refLBInfoList.Contains(lbInfo) &&
				(lbInfoRef == null || this.refLBInfoList.Contains(lbInfoRef)))
			{
				if (lbInfo == lbInfoRef)
				{
					return;
				}
				this.refLBInfoList.Remove(lbInfo);
			}															
								
			//指定されたreferencedLinkbaseInformationの存在チェック
            int index = lbInfoRef == null ?
                this.refLBInfoList.Count : this.refLBInfoList.IndexOf(lbInfoRef);

			if (index < 0) 
			{
				string[] messageArgs={lbInfoRef.SystemId};

                throw new XBRLDataException(16391, messageArgs, null);
			}
			//指定された参照先リンクベースの直前にインサート
			this.refLBInfoList.Insert(index, lbInfo);
		}	
		
		public virtual bool removeReferenceLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			if (this.refLBInfoList.IndexOf(lbInfo) < 0)
			{
				return false;
			}
			else 
			{
				this.refLBInfoList.Remove(lbInfo);
				return true;
			}
		}
		
		public virtual bool containsReferenceLinkbaseInformation(LinkbaseInformation lbInfo)
		{
			return this.refLBInfoList.Contains(lbInfo);			
		}
		
		/// <summary>
		/// Depth-first walk that keeps the current path in loopChecker. Each linkbase is pushed
		/// before its five child lists are visited and popped afterwards, so the list holds only
		/// ancestors of the node being checked. For example, inserting B into A while B's
		/// calculation list holds A pushes B onto [A], then finds A already on the path and throws.
		/// </summary>
		private void checkLoopOfLinkbases(LinkbaseInformation lbInfo, ArrayList loopChecker)
		{			
			//ループしているかどうかのチェック
			//ループしている場合は、エラー発生
			if (loopChecker.Contains(lbInfo))
			{
				// The path is copied before the repeated entry is added, so the array passed with
				// the exception lacks the repeat, while the message text includes it, e.g.
				// sysA->sysB->sysA.
				object[] linkbaseTree = new object[loopChecker.Count];
				loopChecker.CopyTo(linkbaseTree);
				loopChecker.Add(lbInfo);
				string[] messageArgs={getLinkbaseTree(loopChecker)};

                throw new XBRLDataException(24584, messageArgs, linkbaseTree);		
			}

			loopChecker.Add(lbInfo);

			// Child lists are visited in the order presentation, calculation, definition, label,
			// reference; the first loop found in that order is the one reported.
			for(int i=0; i<lbInfo.PresentationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation wkLBInfo = 
				lbInfo.getPresentationLinkbaseInformation(i);

				checkLoopOfLinkbases(wkLBInfo, loopChecker);
			}

			for(int i=0; i<lbInfo.CalculationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation wkLBInfo = 
				lbInfo.getCalculationLinkbaseInformation(i);

				checkLoopOfLinkbases(wkLBInfo, loopChecker);
			}

			for(int i=0; i<lbInfo.DefinitionLinkbaseInformationCount; i++)
			{
				LinkbaseInformation wkLBInfo = 
				lbInfo.getDefinitionLinkbaseInformation(i);

				checkLoopOfLinkbases(wkLBInfo, loopChecker);
			}

			for(int i=0; i<lbInfo.LabelLinkbaseInformationCount; i++)
			{
				LinkbaseInformation wkLBInfo = 
				lbInfo.getLabelLinkbaseInformation(i);

				checkLoopOfLinkbases(wkLBInfo, loopChecker);
			}

			for(int i=0; i<lbInfo.ReferenceLinkbaseInformationCount; i++)
			{
				LinkbaseInformation wkLBInfo = 
				lbInfo.getReferenceLinkbaseInformation(i);

				checkLoopOfLinkbases(wkLBInfo, loopChecker);
			}

			// Popping once all five child lists are checked keeps only ancestors on the path, so a
			// linkbase shared by two sibling branches is not taken for a loop.
			loopChecker.Remove(lbInfo);
		}

		/// <summary>
		/// Joins the system ids of the path with "-&gt;", writing UNKNOWN for a null id; a single
		/// entry gives its id with no arrow, and an empty path gives an empty string.
		/// </summary>
		private string getLinkbaseTree(ArrayList loopChecker)
		{
			StringBuilder buf = new StringBuilder();

			for(int i=0; i<loopChecker.Count; i++)
			{
				LinkbaseInformation wkLBInfo = 
				(LinkbaseInformation)loopChecker[i];
				
				string systemId = (wkLBInfo.SystemId == null) ?
					"UNKNOWN": wkLBInfo.SystemId;

				buf.Append(systemId);

				if (i < loopChecker.Count - 1)
				{
					buf.Append("->");
				}
			}

			return buf.ToString();
		}

		public virtual XBRLXLinkDecl createXLinkDecl()
		{
			// The declaration records this instance as its owner;
			// LinkDataImpl.createLinkInformation later follows that owner back to a document.
			return new XBRLXLinkDeclImpl(this);
		}
		
		public virtual LinkbaseInformation createLinkbaseInformation()
		{
			// A linkbase made here has this instance as its owner, so it passes the owner check of
			// this instance's insert methods; one made by another instance is rejected with 12293.
			return new LinkbaseInformationImpl(this);
		}
	}
}
