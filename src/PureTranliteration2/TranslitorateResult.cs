/*
 * Gathers the pieces of one transliteration. SetFinalData joins the transliterated words into
 * FinalTransliteration and builds the proof text in FinialProof.
 */
using System.Collections.Specialized;

namespace PureTranliteration2
{
	//************************************************
	//This is just a container for the transliteration
	public class TranslitorateResult
	{

		public StringCollection proofs;
		public StringCollection BrokenWords;
		public StringCollection TransliteratedWords;

		public string OriginalWord;

		public string FinialProof;
		public string FinalTransliteration;
		public TranslitorateResult()
		{
			OriginalWord="";
			proofs = new StringCollection();
			BrokenWords = new StringCollection();
			TransliteratedWords = new StringCollection();
			FinialProof="";
			FinalTransliteration = "";
		}

		public void SetFinalData()
		{
			for(int i=0;i<this.TransliteratedWords.Count;i++)
			{
				// Appends to the current FinalTransliteration, which starts empty; words are
				// joined with no separator.
				this.FinalTransliteration += this.TransliteratedWords[i];
			}
			// A single proof is used as is. Zero or several proofs get a block with a header
			// naming OriginalWord, each proof followed by a blank line, and a closing "word =>
			// transliteration" line.
			if(this.proofs.Count == 1)
			{
				FinialProof = proofs[0];
				return;
			}
			string NewLine = "\r\n";
			FinialProof = FinialProof + "Multiproof of : " + this.OriginalWord;
			FinialProof = FinialProof + NewLine;
			FinialProof = FinialProof + "_________________";
			FinialProof = FinialProof + NewLine;
			for(int i =0; i < this.proofs.Count;i++)
			{
				FinialProof = FinialProof + proofs[i];
				FinialProof =FinialProof+ NewLine;
				FinialProof =FinialProof+ NewLine;
			}
			FinialProof = FinialProof + "_________________";
			FinialProof = FinialProof + NewLine;
			FinialProof = FinialProof + this.OriginalWord + " => " + this.FinalTransliteration;
			FinialProof =FinialProof+ NewLine;
			FinialProof = FinialProof + NewLine;
			FinialProof = FinialProof + NewLine;
		}
	}
}
