/*
 * Supplies one data item: a title and values read by index.
 */
namespace PelmeNia
{
public interface	IDSKData
	{
		float   GetValue(int nIndex);
		string    GetTitle();
	}
}
