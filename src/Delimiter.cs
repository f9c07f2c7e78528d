using System;
using System.Text.RegularExpressions;

namespace AlbumMaker
{
	public class Delimiter
	{		
		/// <summary>
		/// Returns whichever of the three dash patterns splits str most often. Blank input returns
		/// null.
		/// </summary>
		public static string GetDelimiter(string str)
		{	
			if(!str.Trim().Equals(string.Empty)) 
			{
				string[] split;
				int[] parts = new int[3];
				string[] delimiters = {"- "," -"," - "};
       
				for(int i=0;i<delimiters.Length;i++) 
				{
					split = null;
					Regex reg = new Regex(delimiters[i]);
					split = reg.Split(str);
					parts[i] = split.Length - 1;
				}
			    
				// Find the greatest number of splits and the corresponding index
				int max = -1;
				int ind = -1;
				// Because of >=, ties go to the later pattern, so " - " wins when counts are
				// equal.
				for(int i=0;i < delimiters.Length;i++) 
				{
					if(parts[i] >= max) 
					{
						max = parts[i];
						ind = i;
					}
				}
			            
				// If there have still been no matches found, search for a single dash (with no spaces on the edges)
				string match = " ";
				// With no spaced dash, returns "-" if any dash exists, otherwise a single space.
				if(max == 0) 
				{
					Regex reg = new Regex("-");
					split = reg.Split(str);
					max = split.Length - 1;
					if(max > 0) 
					{
						match = "-";
					}
				} else 
				{
					match = delimiters[ind];
				}
			        
				return match;
			}
			else 
			{
				return null;
			}
		}
	}
}
