/*
 * Callback type that receives the handle of the newly created page window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

public delegate void WPFUICreatedelegate(IntPtr hWnd);
