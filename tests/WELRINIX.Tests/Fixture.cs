namespace WELRINIX.Tests { }
