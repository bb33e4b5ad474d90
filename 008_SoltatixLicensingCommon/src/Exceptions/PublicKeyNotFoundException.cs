/*
 * Exception with the fixed message "Public key not found"; it takes no arguments.
 */
using System;

namespace Soltatix.Licensing.Common.Exceptions;

public class PublicKeyNotFoundException : Exception
{
    public PublicKeyNotFoundException() : base("Public key not found")
    {
    }
}
