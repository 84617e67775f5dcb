using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Session.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Cache;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;
using log4net;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
    /// <summary>
    /// An implementation of DRADATIXDocument.
    ///  
    /// Thread safety note:  The implementation is not guaranteed to be thread safe. 
    /// Multiple threads must not access this instance concurrently without synchronization.  
    /// </summary>
    internal partial class DRADATIXDocumentImpl : DRADATIXDocument
    {
        // Private methods

        /// <summary>
        ///  Produce an instance document to Result. An instance is stored as an instance 
        ///	 document in Result. This method is called by Produce methods using Result.
        /// </summary>
        /// <param name="result">
        /// result holder
        /// </param>
        /// <param name="systemID">
        /// systemId of result
        /// </param>
        /// <param name="allowRecoverableErrors">
        /// if true processing will continue where events are deemed to be recoverable otherwise
        /// processing will stop abruptly
        /// </param>
        /// <exception cref="DRADATIXException">
        /// if an error occurred generating the instance
        /// </exception>
        private IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> produceToResult(Pelvitia.XML.XBRL.Jaxp.Transform.Result result, string systemID,
        	bool allowRecoverableErrors)
        {
            String methodName = "produceToResult"; // #DS

            if (logger.IsDebugEnabled) // #DS
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,  // #DS
                	"result = " + result,
                	"systemID = " + systemID,
                    "allowRecoverableErrors = " + allowRecoverableErrors); // #DS
            }

            throwIllegalStateIfFreed(methodName); // #DS

            DRADATIXPoolItem localPoolItem = null;
            try 
            {
                // Use the caller's system ID as the instance's system ID. If the processor rejects
                // it, retry with the report name. If both are rejected, the instance keeps its
                // previous system ID and production still goes ahead.
                instance.SystemId = systemID;
            } 
            catch (XBRLDataException) 
            {
                // retry with report name since valid system IDs are more specific to a disk location 
                // rather than a schema location authority
                try
                {
                    instance.SystemId = reportName;
                }
                catch (XBRLDataException)
                {
                    // do nothing
                }
            }
            
            // create a blank set of error containers in the case where errors/warnings are not allowed to propagate
            IList<XBRLProcessorException> specificProcessorErrors = null;
            // These stay null unless allowRecoverableErrors is true. The merge step below checks
            // for null, so with recoverable errors off the returned list is always empty.
            IList<XBRLDimensionException> dimensionErrors = null;
            IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> combinedErrors 
                = new List<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError>();			
			
            // Declared outside the try so the finally block can reset whichever handlers were
            // actually obtained, even if a later step throws.
            SBRXBRLErrorHandler errorHandler = null;
            SBRXBRLDimensionErrorHandler dimensionErrorHandler = null;
            
            try 
            {
	            // if 'privatePoolItem' is null obtain a pool item from the cache, otherwise use 'privatePoolItem'
	            localPoolItem = (privatePoolItem != null) ? privatePoolItem : 
					DRADATIXPoolCache.getPoolItem(reportName);
				
	            XBRLProcessor xbrlProc = localPoolItem.GetXBRLProcessor();
					
	            // The handlers belong to the pool item, not to this call. Their recoverable-errors
	            // flag is set fresh on every call because an earlier user of the same item may
	            // have set it differently.
	            errorHandler = localPoolItem.GetErrorHandler();
	            // set allow recoverable errors on the handler for the XBRL processor
	            errorHandler.SetAllowRecoverableErrors(allowRecoverableErrors);

	            XBRLDimensionProcessor dimProc = localPoolItem.GetXBRLDimensionProcessor();
	            dimensionErrorHandler = localPoolItem.GetDimensionErrorHandler();
	            // set allow recoverable errors on the handler for the dimension processor
	            dimensionErrorHandler.SetAllowRecoverableErrors(allowRecoverableErrors);
			

	            // Validate the instance to check that we produce a valid instance document.
				
	            // The Result may be one of two types - the ones supported by the XWand DOM Result or
	            // Stream Result classes.
				
	            // Flag used to determine whether validation succeeds - assume true
	            bool isValid = true;
	            // Dimensional validation runs before the save. Its result decides below whether
	            // dimension errors are collected at all.
	            try 
	            {
              		isValid = dimProc.validateInstance(dimensionalTaxonomy, instance);
	            }
	            catch (XBRLDimensionException xde) 
	            {
	                // create a new Exception and throw it, since the Inner Exceptions of
	                // validateInstance contain an DRADATIXException and not an XBRLDimensionException
	                if (!allowRecoverableErrors)
	                {
	                	// With recoverable errors off, the exception raised by validateInstance
	                	// wraps an DRADATIXException. The XBRLDimensionException inside that
	                	// DRADATIXException is taken out so that ThrowError reports the underlying
	                	// dimension error rather than the wrapper.
	                	Exception innerException = xde.InnerException;
	                	if (innerException is ValvoVel.Dradatix.Xbrl.Error.DRADATIXException)
	                	{
	                		xde = (XBRLDimensionException) ((ValvoVel.Dradatix.Xbrl.Error.DRADATIXException)
	                		    innerException).InnerException;
	                	}
	                }
	                
	                // Every failing path here throws, so the save below runs only when validation
	                // returned normally. In recoverable mode that can still be with isValid false.
	                ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName,  // #DS
	                	"ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE", null, xde);
	            }

	            try
	            {
	                // Writes the instance into the XWand result. The DOM and stream wrappers built
	                // by the callers are both handled by this one call.
	                xbrlProc.saveInstance(instance, result);
	            }        
	            catch (XBRLProcessorException xpe) 
	            {
	                ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName,  // #DS
	                	"ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE", null, xpe);
	            }
	            catch (org.xml.sax.SAXException se) 
	            {
	                ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName,  // #DS
	                	"ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE", null, se);
	            }					
	            catch (IOException ioe) 
	            {
	                ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName,  // #DS
	                	"ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE", null, ioe);
	            }
          
				// Errors are copied into new lists here, before the finally block resets the
				// handlers. The handlers are reset and the pool item may be reused, so only these
				// copies survive into the merge step.
				if (allowRecoverableErrors)
				{
					// retrieve errors encountered
					IList<XBRLProcessorException> errors = errorHandler.GetErrors();

					// produce errors for processor exceptions
					specificProcessorErrors = new List<XBRLProcessorException>(errors);

					// obtain dimension errors only if validation failed  
					if (!isValid)
					{
						// Dimension errors are read only when validation reported the instance as
						// invalid. Anything the handler holds after a passing validation is
						// ignored.
						IList<XBRLDimensionException> xde = dimensionErrorHandler.GetErrors();
						dimensionErrors = new List<XBRLDimensionException>(xde);
					}                    
				}
            } // try
            finally
            {
            	// Resetting in finally clears the handler state even when validation or saving
            	// throws. This matters because a pooled item may be handed to another session
            	// next.
            	if (errorHandler != null)
            	{
            	    errorHandler.Reset();
            	}
            	
            	if (dimensionErrorHandler != null)
            	{
            	    dimensionErrorHandler.Reset();
            	}

                // Return the xbrlInst instance to the Cache for reuse if a dedicated pool item is not assigned to this session.   
                if (privatePoolItem == null && localPoolItem != null)
                {
                    // return the pool item
                    DRADATIXPoolCache.returnPoolItem(localPoolItem);
                }
            }

			// This merge runs after the pool item has been released, so it must use only the
			// copied lists and never the handlers.
			if (allowRecoverableErrors)
			{
				// Now combine the processorSpecificErrors and 
				// dimensionErrors into the DRADATIXValidationError collection
				
				// combined list of processor exceptions
				if (specificProcessorErrors != null)
				{
					foreach (XBRLProcessorException spe in specificProcessorErrors)
					{
					    // The numeric code is turned into a string id. For example, code 1234
					    // becomes "1234". Processor errors come first in the list, then dimension
					    // errors.
					    int code = spe.Code;
						ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError dradatixVE 
							= new ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError(""+code, spe.Message, null) ;
						IList<string> locations = getLocationPathsFromXBRLProcessorException(spe);
						dradatixVE.LocationPaths = (locations);
						combinedErrors.Add(dradatixVE);
					}
				}

				// combined list of dimension exceptions
				if (dimensionErrors != null) 
				{
					foreach (XBRLDimensionException de in dimensionErrors)
					{
						ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError dradatixVE 
							= new ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError(""+de.Code, de.Message, null);
					    IList<string> locations = getLocationPathsFromXBRLDimensionException(de);
						dradatixVE.LocationPaths = (locations);
						combinedErrors.Add(dradatixVE);
					}
				}
			}

			// if DEBUG is on log the combined error list
			if (logger.IsDebugEnabled) 
			{
			    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, // #DS
			    	combinedErrors);
			}
			  
			// The list is empty when no errors were collected or when allowRecoverableErrors is
			// false.
			return combinedErrors;
        }

        /// <summary>
        /// Create an XWand DOMResult from the DRADATIX API's DOMResult.
        /// </summary>
        /// <param name="result"> 
        /// The result to produce the resulting XBRL instance into.
        /// </param>
        /// <returns>
        /// An XWand DOMResult representation of the DRADATIX API result.
        /// </returns>
        private Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMResult CreateXWandDOMResult(ValvoVel.Dradatix.Xbrl.Metadata.DOMResult result)
        {
            // The caller's document and system ID are wrapped for XWand. After production,
            // CopyFromXWandDOMResult copies them back so the caller sees whatever XWand set.
            return new Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMResult(result.Document, result.SystemId);
        }

        /// <summary>
        /// Copy the information from the XWand DOMResult to the DRADATIX API DOMResult.
        /// </summary>
        /// <param name="resultXWand">
        /// An XWand DOMResult representation of the DRADATIX API result.
        /// </param>		
        /// <param name="result">
        /// The DOMResult being produced and returned from the DRADATIX API.
        /// </param>
        private void CopyFromXWandDOMResult(Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMResult resultXWand, ValvoVel.Dradatix.Xbrl.Metadata.DOMResult result)
        {
            result.Document = resultXWand.Document;
            result.SystemId = resultXWand.SystemId;
        }

        /// <summary>
        /// Create an XWand StreamResult from the DRADATIX API's StreamResult.
        /// </summary>
        /// <param name="result"> 
        /// The result to produce the resulting XBRL instance into.
        /// </param>
        /// <returns>
        /// An XWand StreamResult representation of the DRADATIX API result.
        /// </returns>
        private Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult CreateXWandStreamResult(ValvoVel.Dradatix.Xbrl.Metadata.StreamResult result)
        {
            // The writer is carried across as well as the output stream, so a writer-based stream
            // result is honoured.
            Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult xwandStreamResult = new Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult(result.SystemId, result.OutputStream);
            xwandStreamResult.Writer = result.Writer;
            return xwandStreamResult;
        }

        /// <summary>
        /// Copy the information from the XWand StreamResult to the DRADATIX API StreamResult.
        /// </summary>
        /// <param name="resultXWand">
        /// An XWand StreamResult representation of the DRADATIX API result.
        /// </param>		
        /// <param name="result">
        /// The StreamResult being produced and returned from the DRADATIX API.
        /// </param>
        private void CopyFromXWandStreamResult(Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult resultXWand, ValvoVel.Dradatix.Xbrl.Metadata.StreamResult result)
        {
            // Copies all three fields back, including any the processor replaced during the save.
            result.OutputStream = resultXWand.OutputStream;
            result.SystemId = resultXWand.SystemId;
            result.Writer = resultXWand.Writer;
        }

        /// <summary>
        /// Create an XWand DOMSource from the DRADATIX API's DOMSource
        /// </summary>
        /// <param name="source">
        /// The recognizable report instance created by the DRADATIX API's DocumentBuilder.
        /// </param>
        /// <returns> 
        /// An XWand DOMSource representation of the input DRADATIX API DOMSource.
        /// </returns>
        private Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMSource CreateXWandDOMSource(ValvoVel.Dradatix.Xbrl.Metadata.DOMSource source)
        {
            return new Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMSource(source.Node, source.SystemId);
        }

        /// <summary>
        /// Create an XWand StreamSource from the DRADATIX API's StreamSource
        /// </summary>
        /// <param name="source">
        /// The recognizable report instance created by the DRADATIX API's DocumentBuilder.
        /// </param>
        /// <returns>
        /// An XWand StreamSource representation of the input DRADATIX API StreamSource.
        /// </returns>
        private Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamSource CreateXWandStreamSource(ValvoVel.Dradatix.Xbrl.Metadata.StreamSource source)
        {
            Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamSource xwandSource = new Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamSource(source.InputStream, source.SystemId);
            // Public ID and reader are copied as well as the stream, so reader-based sources work.
            xwandSource.PublicId = source.PublicId;
            xwandSource.Reader = source.Reader;
            return xwandSource;
        }

        // Public methods

        /// <summary>
        ///  Produce this instance document to a W3C DOM Result. An instance is stored as an instance 
        ///	 document in DOMResult.
        /// </summary>
        /// <param name="resultDocument">
        /// DOM result holder
        /// </param>
        /// <param name="allowRecoverableErrors">
        /// if true processing will continue where events are deemed to be recoverable otherwise
        /// processing will stop abruptly
        /// </param>
        /// <returns> list containing error objects that contain details of
        /// errors/warnings encountered during processing.  This will be an empty list
        ///	if there were no errors/warnings or allowRecoverableErrors is false and
        ///	an error/warning was encountered
        /// </returns>
        /// <exception cref="DRADATIXException">
        ///	if an error occurred generating the instance
        /// </exception>
        public IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> Produce(ValvoVel.Dradatix.Xbrl.Metadata.DOMResult resultDocument, bool allowRecoverableErrors)
        {
            // A timing identifier of 0 means no timing was started, and the finally block then
            // skips EndTiming.
            long timingIndentifier = TimingManager.StartTiming(TIMED_COMPONENT.PRODUCE_DOCUMENT_TO_DOM);

            try
            {
                String methodName = "Produce"; // #DS

                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,  // #DS
                        "resultDocument = " + resultDocument,
                        "allowRecoverableErrors = " + allowRecoverableErrors); // #DS
                }

                throwIllegalStateIfFreed(methodName); // #DS
                if (resultDocument == null)
                {
                    ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName, // #DS
                    	"ERROR_ILLEGAL_ARGUMENT", methodName, "resultDocument", null);						     
                }

                Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMResult resultXWand = CreateXWandDOMResult(resultDocument);

                // The DOM and generic result overloads pass the report name as system ID. The file
                // overload passes the full file path instead.
                IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> errors = produceToResult(resultXWand, reportName, allowRecoverableErrors);

                // Copy back only after production so the caller's DOMResult reflects the produced
                // document.
                CopyFromXWandDOMResult(resultXWand, resultDocument);

                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, // #DS
                    	errors); // #DS
                }

                return errors;
            }
            finally
            {
                if (timingIndentifier != 0)
                {
                    TimingManager.EndTiming(timingIndentifier);
                }
            }
        }

        /// <summary>
        ///  Produce this instance document to a file. An instance is stored as an instance 
        ///	 document in the file. If the file path is relative the 
        ///   instance will be stored in the configured instances directory.
        ///   If any input parameter is null an error is raised.
        /// </summary>
        ///<param name="document">
        /// The instance file
        /// </param>
        ///<param name="allowRecoverableErrors">
        /// if true processing will continue where events are deemed to be recoverable otherwise
        ///	processing will stop abruptly
        /// </param>
        ///<returns> list containing error objects that contain details of
        /// errors/warnings encountered during processing.  This will be an empty list
        /// if there were no errors/warnings or allowRecoverableErrors is false and
        /// an error/warning was encountered
        /// </returns> 
        ///<exception cref="DRADATIXException">
        /// ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE " if an error occurred generating the instance
        /// <br />
        /// ERROR_XBRL_INSTANCE_DOCUMENT_FILE_CREATE " if an error occurs while creating the instance
        ///	document file
        /// </exception>
        public IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> Produce(FileInfo document, bool allowRecoverableErrors)
        {
            long timingIndentifier = TimingManager.StartTiming(TIMED_COMPONENT.PRODUCE_DOCUMENT_TO_FILE);

            try
            {
                String methodName = "Produce"; // #DS

                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,  // #DS
                    	"document = " + document);
                }

                throwIllegalStateIfFreed(methodName); // #DS
                if (document == null)
                {
                    ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName, // #DS
                    	"ERROR_ILLEGAL_ARGUMENT", methodName, "document", null);						 
                }
                
                FileInfo documentFile = document;
				// A relative path is resolved against the configured instances directory, or the
				// default subdirectory if none is configured. For example, "a.xml" becomes
				// "<instances dir>/a.xml". Rooted paths are used as given.
				if (!Path.IsPathRooted(documentFile.ToString()))
				{
					DirectoryInfo instancesDirectory = FileUtils
						.GetDirectoryByOptionalPropertyWithDefault(
							ConfigurationProperty.INSTANCES_DIR,
							SDK_XBRL_API_INSTANCES_SUBDIR);
					
					documentFile = new FileInfo(Path.Combine(instancesDirectory.FullName, document.ToString()));
				}
                                   
                Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult resultXWand =
                    null;
                FileStream fos = null;
				try
				{				
		            // FileMode.Create truncates an existing file. A failed production can
		            // therefore leave an emptied or partly written file behind.
		            fos = new FileStream(documentFile.FullName, FileMode.Create, 
		            	FileAccess.Write); 
		            resultXWand = new Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult(fos);
				}
                catch (IOException fnfe)
                { 
                    // The stream is non-null here only when the StreamResult construction failed
                    // after the file was opened. It is closed before the error is raised.
                    if (fos != null)
                    {
                        try 
                        {
						    fos.Close();
                        } 
                        catch(IOException)
                        {
						    // do nothing
                        }
                    }
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, // #DS
                    	"ERROR_XBRL_INSTANCE_DOCUMENT_FILE_CREATE", documentFile.FullName, fnfe);
                }
                IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> errors = null;
                try
				{
					errors = produceToResult(resultXWand, documentFile.FullName, allowRecoverableErrors);
				}
				finally
				{				      
                    // The file stream is closed whether production succeeds or throws. Close
                    // errors are ignored so they do not hide the production outcome.
                    try 
                    {
						fos.Close();
                    } 
                    catch(IOException)
                    {
						// do nothing
                    }              
                }

                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, // #DS
                    	errors); // #DS
                }
                
                return errors;
            }
            finally
            {
                if (timingIndentifier != 0)
                {
                    TimingManager.EndTiming(timingIndentifier);
                }
            }
        }

        /// <summary>
        /// Produce this instance document to a Result. The Result class holder will returned the object 
        /// after the process. If any input parameter is null an error is raised.
        /// </summary>
        /// <param name="resultDocument">
        /// The result to produce the resulting XBRL instance into
        /// </param>
        /// <param name="allowRecoverableErrors">
        /// if true processing will continue where events are deemed to be recoverable otherwise
        /// processing will stop abruptly
        /// </param>
        /// <returns> 
        /// list containing error objects that contain details of
        ///	errors/warnings encountered during processing.  This will be an empty list
        ///	if there were no errors/warnings or allowRecoverableErrors is false and
        ///	an error/warning was encountered
        /// </returns> 
        ///<exception cref="DRADATIXException">
        /// ERROR_XBRL_INSTANCE_DOCUMENT_PRODUCE " if an error occurred generating the instance
        ///	document file
        ///	</exception>
        public IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> Produce(ValvoVel.Dradatix.Xbrl.Metadata.Result resultDocument, bool allowRecoverableErrors)
        {
            long timingIndentifier = TimingManager.StartTiming(TIMED_COMPONENT.PRODUCE_DOCUMENT_TO_RESULT);

            try
            {
                String methodName = "Produce"; // #DS

                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, // #DS
                        "resultDocument = " + resultDocument,
                        "allowRecoverableErrors = " + allowRecoverableErrors); // #DS
                }

                throwIllegalStateIfFreed(methodName); // #DS

                if (resultDocument == null)
                {
                    ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName, // #DS
                    	"ERROR_ILLEGAL_ARGUMENT", methodName, "resultDocument", null);						     
                }

                // Any result that is not a DOMResult is cast to StreamResult. Another Result
                // subtype therefore fails with InvalidCastException.
                bool isDOMResult = (resultDocument is ValvoVel.Dradatix.Xbrl.Metadata.DOMResult);
                Pelvitia.XML.XBRL.Jaxp.Transform.Result resultXWand = null;

                if (isDOMResult)
                {
                    resultXWand = CreateXWandDOMResult((ValvoVel.Dradatix.Xbrl.Metadata.DOMResult)resultDocument);
                }
                else
                {
                    resultXWand = CreateXWandStreamResult((ValvoVel.Dradatix.Xbrl.Metadata.StreamResult)resultDocument);
                }
           
                IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> errors = produceToResult(resultXWand, reportName, allowRecoverableErrors);

                // isDOMResult is reused so the copy-back matches the wrapper type created above.
                if (isDOMResult)
                {
                    CopyFromXWandDOMResult((Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMResult)resultXWand, (ValvoVel.Dradatix.Xbrl.Metadata.DOMResult)resultDocument);
                }
                else
                {
                    CopyFromXWandStreamResult((Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamResult)resultXWand, (ValvoVel.Dradatix.Xbrl.Metadata.StreamResult)resultDocument);
                }

                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName,  // #DS
                    	errors);
                }

                return errors;
            }
            finally
            {
                if (timingIndentifier != 0)
                {
                    TimingManager.EndTiming(timingIndentifier);
                }
            }
        }

        /// <summary>
        /// Validate the document being parsed by the DOM parser via the DOMBuilder.
        /// </summary>
        /// <param name="document">
        /// recognizable report instance created by the DRADATIX API's DocumentBuilder.
        ///  If this is not an XBRL instance document.
        ///  If any input parameter is null an error is raised.
        /// </param>
        /// <returns>
        /// a list containing any errors or warnings if produced - if there are no errors an empty list is returned
        /// </returns>
        /// <exception cref="DRADATIXException">
        /// if an error occurred generating the instance
        /// </exception>
        public IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> Validate(XmlDocument document)
        {
            long timingIndentifier = TimingManager.StartTiming(TIMED_COMPONENT.VALIDATE_DOCUMENT_FROM_DOM);
            
            try 
            {
                String methodName = "Validate"; // #DS

                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,  // #DS
                    	"document = " + document);
                }

                throwIllegalStateIfFreed(methodName); // #DS

                if (document == null)
                {
                    ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName, // #DS
                    	"ERROR_ILLEGAL_ARGUMENT", methodName, "document", null);
                }
                
                IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> errors = new List<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError>();

                // Only the document element is wrapped, and no system ID is given.
                Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMSource source = new Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMSource(document.DocumentElement);
                // Errors and warnings found while loading are added to the errors list passed in.
                LoadInstanceFromSource(source, errors, true);

                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, // #DS
                    	errors); // #DS
                }
                
                return errors;
            }
            finally
            {
                if (timingIndentifier != 0)
                {
                    TimingManager.EndTiming(timingIndentifier);
                }
            }
        }

        /// <summary>
        /// Validate the document.
        /// </summary>
        /// <param name="document">
        /// recognizable report instance created by the DRADATIX API's DocumentBuilder.
        /// If this is not an XBRL instance document.
        ///  If any input parameter is null an error is raised.
        /// </param>
        /// <returns>
        /// a list containing any errors or warnings if produced - if there are no errors an empty list is returned
        /// </returns>
        /// <exception cref="DRADATIXException">
        /// if an error occurred generating the instance
        /// </exception>
        public IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> Validate(ValvoVel.Dradatix.Xbrl.Metadata.Source document)
        {
            long timingIndentifier = TimingManager.StartTiming(TIMED_COMPONENT.VALIDATE_DOCUMENT_FROM_SOURCE);

            try
            {
                String methodName = "Validate"; // #DS

                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,  // #DS
                    	"document = " + document);
                }

                throwIllegalStateIfFreed(methodName); // #DS

                if (document == null)
                {
                    ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName, // #DS
                    	"ERROR_ILLEGAL_ARGUMENT", methodName, "document", null);
                }
                
                IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> errors = new List<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError>();
                
                Pelvitia.XML.XBRL.Jaxp.Transform.Source source = null;
				// Sources other than DOMSource are cast to StreamSource, so other subtypes fail
				// with InvalidCastException.
				bool isDOMSource = (document is ValvoVel.Dradatix.Xbrl.Metadata.DOMSource);

				if (isDOMSource)
				{
					source = CreateXWandDOMSource((ValvoVel.Dradatix.Xbrl.Metadata.DOMSource)document);
				}
				else
				{
                    source = CreateXWandStreamSource((ValvoVel.Dradatix.Xbrl.Metadata.StreamSource)document);
				}
                LoadInstanceFromSource(source, errors, true);

                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, // #DS
                    	errors); // #DS
                }
                
                return errors;
            }
            finally
            {
                if (timingIndentifier != 0)
                {
                    TimingManager.EndTiming(timingIndentifier);
                }
            }
        }

        /// <summary>
        /// Validate the document in the XBRL instances directory given its file name.
        /// </summary>
        /// <param name="document">
        /// The name of the instance file in the XBRL instances directory.
        /// If this is not an XBRL instance document then this function throws a DRADATIX XBRL Session Exception.
        ///  If any input parameter is null an error is raised.
        /// </param>
        /// <returns>
        /// a list containing any errors or warnings if produced - if there are no errors an empty list is returned
        /// </returns>
        /// <exception cref="DRADATIXException">
        /// if an error occurred generating the instance
        /// </exception>
        public IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> Validate(FileInfo document)
        {
            long timingIndentifier = TimingManager.StartTiming(TIMED_COMPONENT.VALIDATE_DOCUMENT_FROM_FILE);

            try
            {
                String methodName = "Validate"; // #DS

                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, // #DS
                    	"document = " + document);
                }

                throwIllegalStateIfFreed(methodName); // #DS

                if (document == null)
                {
                    ResourceHandler.ThrowError(logger,  CLASS_NAME, methodName, // #DS
                    	"ERROR_ILLEGAL_ARGUMENT", methodName, "document", null);
                }

                 
                FileInfo documentFile = document;
				// Relative names are resolved against the instances directory in the same way as
				// in Produce(FileInfo).
				if (!Path.IsPathRooted(documentFile.ToString()))
				{
					DirectoryInfo instancesDirectory = FileUtils
						.GetDirectoryByOptionalPropertyWithDefault(
							ConfigurationProperty.INSTANCES_DIR,
							SDK_XBRL_API_INSTANCES_SUBDIR);
					
					documentFile = new FileInfo(Path.Combine(instancesDirectory.FullName, document.ToString()));
				}
                                                  
               	// The source is built from the file path, so XWand opens and reads the file
               	// itself.
               	Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamSource source = 
					new Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamSource(documentFile.FullName);
				IList<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError> errors = new List<ValvoVel.Dradatix.Xbrl.Error.DRADATIXValidationError>(); 
                LoadInstanceFromSource(source, errors, true);

                if (isDebugEnabled) // #DS
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, // #DS
                    	errors); // #DS
                }
                
                return errors;             
            }
            finally
            {
                if (timingIndentifier != 0)
                {
                    TimingManager.EndTiming(timingIndentifier);
                }
            }
        }
    }
}
