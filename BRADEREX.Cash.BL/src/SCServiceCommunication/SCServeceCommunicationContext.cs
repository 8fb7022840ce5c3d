/*
 * Send is 0 and GettingStatus is 2; no member holds 1.
 */
namespace BRADEREX.Cash.BL.SCServiceCommunication;

public enum SCServeceCommunicationContext
{
    Send = 0,
    GettingStatus = 2,
}
