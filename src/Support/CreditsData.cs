/*
 * Plain serializable containers for the credits screen: the data holds columns, each column holds
 * jobs, and each job has a title and a list of author names. Parameterless constructors start
 * every list empty and the title blank, as XML serialization needs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Sce.PlayStation.Core;

namespace DimensionC.Support
{
	[Serializable]
	public class JobCredits
	{
        public string JobTitle {get;set;}
        public List<string> JobAuthors {get;set;}

		public JobCredits()
		{
            JobTitle = "";
            JobAuthors = new List<string>();
		}
	}

    [Serializable]
    public class JobColoumn
    {
        public List<JobCredits> Coloumn {get;set;}

        public JobColoumn()
        {
            Coloumn = new List<JobCredits>();
        }
    }

    [Serializable]
    public class CreditsData
    {
        public List<JobColoumn> Coloumns {get;set;}

        public CreditsData()
        {
            Coloumns = new List<JobColoumn>();
        }
    }
}
