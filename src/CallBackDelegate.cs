/*
 * Called when an upgrade in progress has finished.
 */
public delegate void CallBackDelegate();
