/*
 * Maps each character of arg1's string through arg2 and arg3: a character found in arg2 is
 * replaced by the character at the same position of arg3, or dropped when arg3 is shorter. Only
 * the first position in arg2 counts, and other characters are kept. For example "--aaa--" with
 * "abc-" and "ABC" gives "AAA".
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class FuncTranslate : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg1;
		private Expression arg2;
		private Expression arg3;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}

		//Constructors
		//############
		public FuncTranslate()
		{
			arg1=null;
			arg2=null;
			arg3=null;
		}
		internal FuncTranslate(Expression arg1, Expression arg2, Expression arg3)
		{
			this.arg1=arg1;
			this.arg2=arg2;
			this.arg3=arg3;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg1.evaluate(ec);
			string translate=ec1.ResultAsString;
			string replaced=arg2.evaluate(ec).ResultAsString;
			int replacedLength=replaced.Length;
			// With an empty mapping string the input is returned unchanged and arg3 is never
			// evaluated.
			if(0==replacedLength)
			{
				ec1.Result_String=translate;
				return ec1;
			}
			string replacing=arg3.evaluate(ec).ResultAsString;
			int replacingLength=replacing.Length;
			char[] cc=translate.ToCharArray();
			int ccLength=cc.Length;
			// Write index into cc; it never passes the read index i, so the array can be rewritten
			// in place.
			int depth=0;
			for(int i=0;i<ccLength;i++)
			{
				char c=cc[i];
				int pos=0;
				while(pos<replacedLength)
				{
					if(c==replaced[pos])
					{
						if(pos<replacingLength)
						{
							char c1=replacing[pos];
							cc[depth++]=c1;
						}
						break;
					}
					pos++;
				}
				if(pos>=replacedLength)
					cc[depth++]=c;
			}
			translate=(depth==0)? "": new String(cc, 0, depth);
			ec1.Result_String=translate;
			return ec1;
		}
	}
}
