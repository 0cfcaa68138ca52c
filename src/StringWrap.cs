/*
 * Inserts line breaks so that no line goes over a given width, counting CJK ideographs and the
 * listed full-width punctuation as two units and any other character as one. It scans the
 * characters once and keeps a running width that resets at each break it inserts.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Text;
public class StringWrap
{
	 //  <summary>   
	  //   实现自动换行   
	 //  </summary>   
	  //  <param name="originalWord">要进行处理的字符</param>   
	     //  <param name="lineWidth">每一行的宽度</param>   
	     public static string WrapWord(string originalWord,int lineWidth)  
	    {  
	        StringBuilder sb = new StringBuilder();  
	  
	        //匹配着中文标点符号的正则表达式  
	        Regex regex =  
	            new Regex("[，。？！：；‘’“”、、》》（）)]");  
	        // Width used so far on the current output line.
	        int wordCount = 0;  
	  
	      char[] arr = originalWord.ToCharArray();  
	        for(int i= 0; i<arr.Length;i++)  
	        {  
	            //如果是汉字  
	           if (arr[i] >= 0x4e00 && arr[i] <= 0x9fa5)
	             {  
	                //把中文字符定义为2个字符  
	                wordCount += 2;  
	                //如果这个字符加上后不大与宽度  
	                if(wordCount>lineWidth)  
	                {  
	                    // Stepping back makes the loop look at this character again, so it starts
	                    // the new line; with lineWidth 5, "ab中文" gives widths 1, 2, 4, then 6 for
	                    // 文, producing "ab中\n文".
	                    --i;  
	                    sb.Append("\n");  
	                    wordCount = 0;  
	                }  
	                else  
	                {  
	                    sb.Append(arr[i]);  
	                }  
	             }  
	            //如果是中文标点符号  
	            else if(regex.IsMatch(arr[i].ToString()))  
	             {  
	                wordCount += 2;  
	                //如果这个字符加上后不大与宽度  
	                if(wordCount>lineWidth)  
	                {  
	                    --i;  
	                    sb.Append("\n");  
	                    wordCount = 0;  
	                }  
	                else  
	                {  
	                    sb.Append(arr[i]);  
	                }  
	             }  
	            //如果是英文字符  
	            else  
	            {  
	                // A character outside both the ideograph range and the regex set counts as one
	                // unit.
	                ++wordCount;  
	                //如果这个字符加上后不大与宽度  
	                if(wordCount>lineWidth)  
	                {  
	                    --i;  
	                    sb.Append("\n");  
	                    wordCount = 0;  
	                }  
	                else  
	                {  
	                    sb.Append(arr[i]);  
	                }       
	            }  
	        }  
	  
	        // An empty input gives an empty string.
	        return sb.ToString();  
	    }  
}
