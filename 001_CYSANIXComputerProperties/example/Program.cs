/*
 * Writes a report on this machine to the console from the CYSANIX.ComputerProperties hardware and
 * software classes: the computer id, one line per processor and per disk, the motherboard fields,
 * the operating system name, the machine and user names with the administrator flag, and the
 * number of running processes.
 */
using System;
using CYSANIX.ComputerProperties.Hardware;
using CYSANIX.ComputerProperties.Software;

namespace ComputerPropertiesExample
{
    /// <summary>
    /// Prints what CYSANIX.ComputerProperties knows about this machine.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("Computer ID: " + CYSANIX.ComputerProperties.ComputerProperties.GetComputerID());
            // GetProperty yields a sequence, so a machine with several processors prints several
            // CPU lines, and an empty result prints none.
            foreach (var cpu in CPU.GetProperty())
                Console.WriteLine($"CPU: {cpu.Name}, id {cpu.ProcessorID}, revision {cpu.Revision}, {cpu.MaxClockSpeed} MHz, {cpu.Cores} cores, {cpu.Threads} threads");
            foreach (var disk in HardDisk.GetProperty())
                Console.WriteLine($"Disk: {disk.DeviceID}, model {disk.Model}, interface {disk.InterfaceType}, serial {disk.SerialNumber}");
            Console.WriteLine($"Board: manufacturer {Motherboard.GetManufacturer()}, model {Motherboard.GetModel()}, product {Motherboard.GetProduct()}, revision {Motherboard.GetRevisionNumber()}, serial {Motherboard.GetSerial()}");
            // GetSystemName turns the value GetSystem returns into the text that is printed.
            Console.WriteLine("OS: " + OS.GetSystemName(OS.GetSystem()));
            Console.WriteLine($"Computer: {OS.GetComputerName()}, user: {OS.GetUserNameLocal()}, administrator: {OS.UserIsAdministartor()}");
            Console.WriteLine("Running processes: " + RunningProcesses.GetProcesses().Count);
        }
    }
}
