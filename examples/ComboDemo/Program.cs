/*
 * Demonstrates ComboCollection<ComboBoxItem> against a ComboBox that is created but never shown.
 * Each Console.Write leaves its label on an open line, so whatever the UpdateItems handler prints
 * finishes that line.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComboxExtended;

// Binds a ComboCollection to a real ComboBox and prints what the combo box holds after each change.
static class Program
{
    [STAThread]
    static void Main()
    {
        ComboBox combo = new ComboBox();
        // ItemsBase gets the combo box's own item list, which the handler below reads back.
        ComboCollection<ComboBoxItem> items = new ComboCollection<ComboBoxItem> { ItemsBase = combo.Items };
        items.UpdateItems += (sender, e) => Console.WriteLine(string.Join(", ", combo.Items.Cast<object>()));

        // Red is kept in a variable so that Remove and Contains later get this same instance.
        ComboBoxItem red = new ComboBoxItem("Red", new Bitmap(16, 16));
        Console.Write("Add Red (with image): ");
        items.Add(red);
        Console.Write("Add Blue (no image): ");
        items.Add(new ComboBoxItem("Blue"));
        Console.Write("Insert Green at 1: ");
        items.Insert(1, new ComboBoxItem("Green", new Bitmap(16, 16)));
        Console.Write("Remove Red: ");
        items.Remove(red);
        Console.WriteLine("Green is at {0}, holds Red: {1}", items.IndexOf(items[0]), items.Contains(red));
    }
}
